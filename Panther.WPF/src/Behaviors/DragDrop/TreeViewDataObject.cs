/*
 * Holds a tree-view drag's start point and dragged item, plus a settable drop target item, its
 * container and an insert-before flag.
 */
using System.Windows;
using System.Windows.Controls;

namespace Panther.WPF.Behaviors.DragDrop;

public record TreeViewDataObject(Point DragStartPoint, object DraggedItem)
{
    /// <summary>
    /// Record equality also compares these fields, so setting them changes Equals and GetHashCode
    /// results.
    /// </summary>
    private object? _targetItem;
    private TreeViewItem? _targetVisual;
    private bool _insertBefore;

    public object? TargetItem
    {
        get => _targetItem;
        set => _targetItem = value;
    }

    public TreeViewItem? TargetVisual
    {
        get => _targetVisual;
        set => _targetVisual = value;
    }

    public bool InsertBefore
    {
        get => _insertBefore;
        set => _insertBefore = value;
    }
}
