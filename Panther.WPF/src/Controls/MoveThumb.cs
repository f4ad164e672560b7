using System.Windows.Controls.Primitives;

namespace Panther.WPF.Controls;

/// <summary>
/// The move handle of the editor adorners; a distinct type lets styles and handlers key on it.
/// </summary>
public class MoveThumb : Thumb
{
}
