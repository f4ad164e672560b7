using System.Windows.Controls;

namespace Panther.WPF.Controls.Wall;

/// <summary>
/// The control of one editor item on the wall canvas (its DataContext is the item's EditorItemViewModel): the
/// canvas starts and ends item drags on it and the adorners attach to it.
/// </summary>
public class EditorItemControl : UserControl
{
}

/// <summary>
/// The editor item control of a source window; only these get the window context menu on a right click.
/// </summary>
public class SourceControl : EditorItemControl
{
}
