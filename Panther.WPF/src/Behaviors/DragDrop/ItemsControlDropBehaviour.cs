using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Panther.Core.Model.DragAndDrop;
using Panther.WPF.Helpers;

namespace Panther.WPF.Behaviors.DragDrop;

/// <summary>
/// Attached properties that make an ItemsControl a drop target for reordering. The target shows an
/// insert marker, scrolls near its edges, and hands the item and target index to
/// PreviewDropCommand.
/// </summary>
public static class ItemsControlDropBehaviour
{
    public static readonly DependencyProperty PreviewDropCommandProperty =
        DependencyProperty.RegisterAttached(
            "PreviewDropCommand",
            typeof(ICommand),
            typeof(ItemsControlDropBehaviour),
            new PropertyMetadata(PreviewDropCommandPropertyChangedCallBack));

    public static readonly DependencyProperty CanDropProperty =
        DependencyProperty.RegisterAttached(
            "CanDrop",
            typeof(bool),
            typeof(ItemsControlDropBehaviour),
            new PropertyMetadata(CanDropPropertyChangedCallBack));

    public static readonly DependencyProperty ItemTypeProperty =
        DependencyProperty.RegisterAttached(
            "ItemType",
            typeof(Type),
            typeof(ItemsControlDropBehaviour));

    public static readonly DependencyProperty IsHorizontalProperty =
        DependencyProperty.RegisterAttached(
            "IsHorizontal",
            typeof(bool),
            typeof(ItemsControlDropBehaviour),
            new PropertyMetadata(true));

    public static void SetCanDrop(this UIElement inUIElement, bool value) =>
        inUIElement.SetValue(CanDropProperty, value);

    public static bool GetCanDrop(UIElement inUIElement) =>
        (bool)inUIElement.GetValue(CanDropProperty);

    public static void SetPreviewDropCommand(this UIElement inUIElement, ICommand inCommand) =>
        inUIElement.SetValue(PreviewDropCommandProperty, inCommand);

    public static ICommand GetPreviewDropCommand(UIElement inUIElement) =>
        (ICommand)inUIElement.GetValue(PreviewDropCommandProperty);

    public static void SetItemType(this UIElement inUIElement, Type value) =>
        inUIElement.SetValue(ItemTypeProperty, value);

    public static Type GetItemType(UIElement inUIElement) =>
        (Type)inUIElement.GetValue(ItemTypeProperty);

    public static bool GetIsHorizontal(DependencyObject obj) =>
        (bool)obj.GetValue(IsHorizontalProperty);

    public static void SetIsHorizontal(DependencyObject obj, bool value) =>
        obj.SetValue(IsHorizontalProperty, value);

    /// <summary>
    /// One marker is shared by every drop target, so only one list can show it at a time. Drop,
    /// leave and re-entry paths must clear it, or a stale marker stays attached to the previous
    /// element.
    /// </summary>
    static InsertAdorner? _insertAdorner;

    private static void CanDropPropertyChangedCallBack(DependencyObject inDependencyObject, DependencyPropertyChangedEventArgs inEventArgs)
    {
        if (inDependencyObject is FrameworkElement uiElement)
        {
            uiElement.AllowDrop = (bool)inEventArgs.NewValue;
        }
    }

    /// <summary>
    /// Setting the command also sets AllowDrop and attaches the drop, drag-over, enter and leave
    /// handlers.
    /// </summary>
    private static void PreviewDropCommandPropertyChangedCallBack(DependencyObject inDependencyObject, DependencyPropertyChangedEventArgs inEventArgs)
    {
        if (inDependencyObject is not UIElement uiElement) return;

        uiElement.AllowDrop = true;

        #region Event Handling

        // Called when a dragged object is dropped on the ItemsControl
        uiElement.PreviewDrop += delegate (object sender, DragEventArgs args)
        {
            // The first format is the one the drag source registered the DragContext under.
            if (args.Data.GetDataPresent(args.Data.GetFormats()![0]))
            {
                object data = args.Data.GetData(args.Data.GetFormats()![0]);

                // Only if Guids match. Ensures that dragging will stay within the same ItemsControl.
                if (data is not DragContext || ((uiElement as FrameworkElement)!.Tag).ToString() != ((data) as DragContext)!.Guid.ToString()) return;

                args.Effects = DragDropEffects.Move;
                // The index comes from the pointer position relative to the item under it, not
                // from the marker.
                int insertIndex = FindInsertionIndex(sender as ItemsControl,
                    args,
                    GetIsHorizontal(uiElement),
                    ((DragContext)data).Data);

                var dropContext = new ItemsControlDropContext
                {
                    Data = ((DragContext)data).Data,
                    InsertIndex = insertIndex
                };
                ICommand command = GetPreviewDropCommand(uiElement);
                // The command receives the item and the index and performs the move itself; this
                // behaviour never changes Items.
                command.Execute(dropContext);
                DetachAdorners();

                // Mark the event as handled, so type specific handlers won't be called
                args.Handled = true;
            }
            else
            {
                args.Effects = DragDropEffects.None;
            }
        };

        // Called if a dragged object is moved above the target ItemsControl
        uiElement.PreviewDragOver += delegate (object sender, DragEventArgs args)
        {
            AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(uiElement);
            ItemsControl dropTarget = (ItemsControl)sender;

            // Only if Guids match, ensures that draggin will stay within the same ItemsControl.
            if (args.Data.GetDataPresent(GetItemType(uiElement)))
            {
                DragContext data = (DragContext)args.Data.GetData(args.Data.GetFormats()[0]);
                if ((Guid)dropTarget.Tag != data.Guid) return;
            }

            // This part makes it possible to scroll an ItemsControl, when the dragged object has been moved over the edge of the ItemsControl.

            #region Scrolling

            ScrollViewer? scrollViewer = UIHelper.FindVisualParent<ScrollViewer>(dropTarget);
            // Within 20 pixels of an edge, each DragOver scrolls by 20 pixels. For example, with
            // ActualHeight 300, a Y above 280 scrolls down and a Y below 20 scrolls up.
            double edgeDistance = 20;
            double scrollSpeed = 20;
            bool isHorizontal = GetIsHorizontal(uiElement);
            if (scrollViewer != null)
            {
                // With IsHorizontal true the scroll follows the vertical axis, and otherwise the
                // horizontal one.
                if (isHorizontal)
                {
                    double mousePositionY = args.GetPosition(scrollViewer).Y;
                    switch (mousePositionY)
                    {
                        case var _ when mousePositionY < edgeDistance:
                            scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - scrollSpeed);
                            break;
                        case var _ when mousePositionY > scrollViewer.ActualHeight - edgeDistance:
                            scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset + scrollSpeed);
                            break;
                    }
                }
                else
                {
                    double mousePositionX = args.GetPosition(scrollViewer).X;
                    switch (mousePositionX)
                    {
                        case var _ when mousePositionX < edgeDistance:
                            scrollViewer.ScrollToHorizontalOffset(scrollViewer.HorizontalOffset - scrollSpeed);
                            break;
                        case var _ when mousePositionX > scrollViewer.ActualWidth - edgeDistance:
                            scrollViewer.ScrollToHorizontalOffset(scrollViewer.HorizontalOffset + scrollSpeed);
                            break;
                    }
                }
            }
            #endregion

            #region InsertAdorner

            // InsertAdorner Logic
            if (_insertAdorner == null)
            {
                // The marker attaches to the item under the pointer, or to the list itself when
                // there is none, such as in an empty list. Later DragOver events only switch it
                // between the halves of that same element until a leave or drop clears it.
                UIElement itemContainer = Helper.GetItemContainerFromPoint(dropTarget, args.GetPosition(dropTarget));
                if (itemContainer != null)
                {
                    _insertAdorner = new InsertAdorner(Helper.IsPointInTopHalf(itemContainer, args, isHorizontal), isHorizontal, itemContainer, adornerLayer);
                }
                else
                {
                    _insertAdorner = new InsertAdorner(true, isHorizontal, uiElement, adornerLayer);
                }
            }
            else
            {
                bool isTopHalf = Helper.IsPointInTopHalf(_insertAdorner.AdornedElement, args, isHorizontal);
                _insertAdorner.UpdatePosition(isTopHalf);
            }

            #endregion

            // Mark the event as handled, so type specific handlers won't be called
            args.Handled = true;
        };

        // Necessary to make the PreviewDragOver event be fired
        uiElement.PreviewDragEnter += delegate (object sender, DragEventArgs args)
        {
            // Mark the event as handled, so type specific handlers won't be called
            args.Handled = true;
        };

        // This method avoids the case where insertAdorner is active in an ItemsControl A of ItemsControl B and the mouse points in A.
        // It is necessary because PreviewDragLeave is first called on A and then PreviewDragOver is called on B, but if the mouse does not go over the (A) border, 
        // then the InsertAdorner remains attached to A (this is not desired). Thus, when the mouse leaves A that was the last one determined, we call the Detach method.
        uiElement.PreviewDragLeave += delegate (object sender, DragEventArgs args)
        {
            DetachAdorners();
            args.Handled = true;
        };

        #endregion
    }

    private static void DetachAdorners()
    {
        if (_insertAdorner != null)
        {
            _insertAdorner.Destroy();
            _insertAdorner = null;
        }
    }

    #region FindInsertionIndex
    /// <summary>
    /// Returns the index the dragged item should end up at. Example: dragging item 1 over item 4
    /// gives 3 in the top half and 4 in the bottom half. Dragging item 4 over item 1 gives 1 in the
    /// top half and 2 in the bottom half.
    /// </summary>
    private static int FindInsertionIndex(ItemsControl itemsControl, DragEventArgs e, bool isHoriztonal, object originalItemData)
    {
        UIElement originalItemContainer = Helper.GetItemContainerFromItem(itemsControl, originalItemData);
        UIElement changeItemContainer = Helper.GetItemContainerFromPoint(itemsControl, e.GetPosition(itemsControl));
        if (changeItemContainer != null && originalItemContainer != null)
        {
            // Dragged within the same ItemsControl
            if (originalItemContainer.Equals(changeItemContainer))
            {
                // Dropping an item onto itself keeps its current index.
                return itemsControl.ItemContainerGenerator.IndexFromContainer(changeItemContainer);
            }

            int originalIndex = itemsControl.ItemContainerGenerator.IndexFromContainer(originalItemContainer);
            int changeIndex = itemsControl.ItemContainerGenerator.IndexFromContainer(changeItemContainer);

            // Moving down
            if (changeIndex > originalIndex)
            {
                return Helper.IsPointInTopHalf(changeItemContainer, e, isHoriztonal) ? changeIndex - 1 : changeIndex;
            }
            
            // Moving up
            return Helper.IsPointInTopHalf(changeItemContainer, e, isHoriztonal) ? changeIndex : changeIndex + 1;
        }

        // An item of this list dropped below its last item moves to the last index.
        if (originalItemContainer != null)
        {
            return itemsControl.Items.Count - 1;
        }

        // Inserting a new item - Moving to an empty list; if it's still empty, Insert at index 0
        return itemsControl.Items.Count;
    }
    #endregion
}
