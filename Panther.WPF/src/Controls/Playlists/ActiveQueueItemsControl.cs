using System.Windows;
using System.Windows.Controls;

namespace Panther.WPF.Controls.Playlists;

/// <summary>
/// The play queue's item list. GapToFirstItem is the width before the first item: a drop left of it, over no
/// item, goes before the first item, and anywhere else over no item after the last.
/// </summary>
public class ActiveQueueItemsControl : ItemsControl
{
    public static readonly DependencyProperty GapToFirstItemProperty =
        DependencyProperty.Register(nameof(GapToFirstItem), typeof(double), typeof(ActiveQueueItemsControl), new PropertyMetadata(50d));

    public double GapToFirstItem
    {
        get => (double)GetValue(GapToFirstItemProperty);
        set => SetValue(GapToFirstItemProperty, value);
    }
}
