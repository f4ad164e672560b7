/*
 * Subclasses Expander without adding or overriding any member.
 */
using System.Windows.Controls;

namespace Panther.WPF.Controls;

public class PropertyExpander : Expander
{

}
