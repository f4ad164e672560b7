/*
 * Adapts the generic drag behaviour to an ItemsControl. On a left press, Helper finds the item
 * data under the mouse, and that data is wrapped with the control's Tag Guid in a DragContext. A
 * drag then starts only if the item's type is assignable to ItemType. The DataObject is keyed by
 * ItemType, which lets drop targets test for it by that type.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Panther.Core.Model.DragAndDrop;
using Panther.WPF.Helpers;

namespace Panther.WPF.Behaviors.DragDrop;

public class ItemsControlDragBehaviour : DragBehaviour<ItemsControl>
{

    public ItemsControlDragBehaviour()
    {
        _isMouseDown = false;
        _isDragging = false;
    }

    public Type ItemType { get; set; }

    protected override void OnPreviewMouseLeftButtonDown(object? sender, MouseButtonEventArgs e)
    {
        Point mousePosition = e.GetPosition(AssociatedObject);
        object? element = Helper.GetDataObjectFromItemsControl(AssociatedObject, mousePosition);
        // A press on empty space leaves _isMouseDown false, so no drag follows.
        if (element != null)
        {
            Data = new DragContext()
            {
                Data = element,
                Guid = (Guid)AssociatedObject.Tag
            };
            _isMouseDown = true;
            _dragStartPosition = mousePosition;
        }
    }

    protected override void OnPreviewMouseMove(object? sender, MouseEventArgs e)
    {
        base.OnPreviewMouseMove(sender,e);
    }
    
    protected override void OnPreviewMouseLeftButtonUp(object? sender, MouseButtonEventArgs e)
    {
        base.OnPreviewMouseLeftButtonUp(sender, e);
    }

    #region DragStarted
    protected override void DragStarted(FrameworkElement control)
    {
        // If ItemType is null or unrelated, IsAssignableTo returns false and no drag starts;
        // unlike the base, IsDragStarted is not set here.
        if (Data.Data.GetType().IsAssignableTo(ItemType) == false) return;

        _isDragging = true;
        DataObject data = new(ItemType, Data);
        System.Windows.DragDrop.DoDragDrop(control, data, DragDropEffects.Move);
        ResetState();
        DetachAdorners();
    }
    #endregion
}
