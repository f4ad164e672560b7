/*
 * Subclasses Thumb without adding or overriding any member.
 */
using System.Windows.Controls.Primitives;

namespace Panther.WPF.Controls;

public class RotateThumb : Thumb
{

}
