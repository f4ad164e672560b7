using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Panther.WPF.Controls.Wall;

/// <summary>
/// The control of one editor item on the wall canvas (its DataContext is the item's EditorItemViewModel): the
/// canvas starts and ends item drags on it and the adorners attach to it. While its item is selected it carries the
/// EditorItemAdorner, whose thumbs resize, rotate and move the item.
/// </summary>
public class EditorItemControl : UserControl
{
    public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register(nameof(IsSelected),
        typeof(bool), typeof(EditorItemControl), new PropertyMetadata(false, OnIsSelectedChanged));

    private EditorItemAdorner? _adorner;

    public bool IsSelected
    {
        get => (bool)GetValue(IsSelectedProperty);
        set => SetValue(IsSelectedProperty, value);
    }

    private static void OnIsSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var control = (EditorItemControl)d;
        var layer = AdornerLayer.GetAdornerLayer(control);

        if ((bool)e.NewValue)
        {
            layer?.Add(control._adorner = new EditorItemAdorner(control));
        }
        else if (control._adorner != null)
        {
            layer?.Remove(control._adorner);
            control._adorner = null;
        }
    }
}

/// <summary>
/// The editor item control of a source window; only these get the window context menu on a right click.
/// </summary>
public class SourceControl : EditorItemControl
{
}
