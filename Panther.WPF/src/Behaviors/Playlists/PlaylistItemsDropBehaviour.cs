using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

using Panther.Core.Model.DragAndDrop;
using Panther.Core.Model.Playlists;
using Panther.Core.ViewModels;

using Panther.WPF.Behaviors.DragDrop;
using Panther.WPF.Controls.Playlists;
using Panther.WPF.Helpers;
using System.Windows.Shapes;

namespace Panther.WPF.Behaviors.Playlists
{
    /// <summary>
    /// Attached behaviour that makes an ItemsControl a drop target for the play queue. It shows an
    /// insertion marker, scrolls near the edges, and passes the item and target index to a command.
    /// </summary>
    public static class PlaylistItemsDropBehaviour
    {
        /// <summary>
        /// The stored value is never read. A change only recomputes AllowDrop from the DataContext
        /// at that moment. Because the default is false, setting false first does nothing.
        /// </summary>
        public static readonly DependencyProperty CanDropProperty = DependencyProperty.RegisterAttached("CanDrop", typeof(bool), typeof(PlaylistItemsDropBehaviour), new
                PropertyMetadata(false, CanDropPropertyChangedCallBack));

        /// <summary>
        /// Empty by default, so every payload type is accepted unless a list is set.
        /// </summary>
        public static readonly DependencyProperty UnSupportedDropTypesProperty = DependencyProperty.RegisterAttached("UnSupportedDropTypes", typeof(IEnumerable<Type>), typeof(PlaylistItemsDropBehaviour), new
                PropertyMetadata(new List<Type>()));

        public static void SetCanDrop(this UIElement inUIElement, bool value)
        {
            inUIElement.SetValue(CanDropProperty, value);
        }

        static bool GetCanDrop(UIElement inUIElement)
        {
            return (bool)inUIElement.GetValue(CanDropProperty);
        }

        public static void SetUnSupportedDropTypes(this UIElement inUIElement, IEnumerable<Type> value)
        {
            inUIElement.SetValue(UnSupportedDropTypesProperty, value);
        }

        static IEnumerable<Type> GetUnSupportedDropTypes(UIElement inUIElement)
        {
            return (IEnumerable<Type>)inUIElement.GetValue(UnSupportedDropTypesProperty);
        }

        static void CanDropPropertyChangedCallBack(DependencyObject inDependencyObject, DependencyPropertyChangedEventArgs inEventArgs)
        {
            if (inDependencyObject is not FrameworkElement element)
                return;  // Silent ignore if not a UIElement

            // True when the DataContext does not implement ISupportsDragDrop; otherwise follows
            // CanInsertItems. A later DataContext change is not picked up.
            element.AllowDrop = element.DataContext is not ISupportsDragDrop || 
                                ( element.DataContext as ISupportsDragDrop).CanInsertItems; // Default to true for legacy programming
        }

        /// <summary>
        /// One static marker is shared by every element using this behaviour, so only one insertion
        /// marker exists at a time.
        /// </summary>
        static InsertAdorner _insertAdorner;
        /// <summary>
        /// Setting this command is what wires the drag handlers. They are added once per element;
        /// the current value is read at drop time.
        /// </summary>
        static readonly DependencyProperty PreviewDropCommandProperty = DependencyProperty.RegisterAttached("PreviewDropCommand", typeof(ICommand), typeof(PlaylistItemsDropBehaviour), new
                PropertyMetadata(PreviewDropCommandPropertyChangedCallBack));

        static readonly DependencyProperty DropHandlersAttachedProperty = DependencyProperty.RegisterAttached("DropHandlersAttached", typeof(bool), typeof(PlaylistItemsDropBehaviour), new
                PropertyMetadata(false));

        public static void SetPreviewDropCommand(this UIElement inUIElement, ICommand inCommand)
        {
            inUIElement.SetValue(PreviewDropCommandProperty, inCommand);
        }

        static ICommand GetPreviewDropCommand(UIElement inUIElement)
        {
            return (ICommand)inUIElement.GetValue(PreviewDropCommandProperty);
        }
        static void PreviewDropCommandPropertyChangedCallBack(DependencyObject inDependencyObject, DependencyPropertyChangedEventArgs inEventArgs)
        {
            if (inDependencyObject is not UIElement element)
                return;  // Silent ignore if not a UIElement

            // This overwrites whatever the CanDrop callback set, so whichever property is applied
            // last decides AllowDrop.
            element.AllowDrop = true;

            if ((bool)element.GetValue(DropHandlersAttachedProperty))
                return;
            element.SetValue(DropHandlersAttachedProperty, true);

            var nowPlayingPlaceholderObject = ((FrameworkElement)element).Parent;


            var nowPlayingPlaceHolder = WPF.Helpers.UIHelper.FindChildByName<Rectangle>(nowPlayingPlaceholderObject, "NowPlayingPlaceHolder");

            element.PreviewDrop += (sender, args) => {

                // Only the first format of the data object is read. The payload is expected to be
                // a PlaylistItemDragContext.
                var data = args.Data.GetData(args.Data.GetFormats()[0]);
                if (data is not PlaylistItemDragContext)
                    return;

                // A drag coming from a playlist is accepted only by the element whose Tag matches
                // the drag's Guid, compared as strings. Tag must therefore be set.
                if ((data as PlaylistItemDragContext).PlaylistItemDragBehviour == PlaylistItemDragBehviour.Move)
                {
                    if ((data as DragContext).Guid.ToString() != ((FrameworkElement)element).Tag.ToString())
                        return;
                }

                // quit if the data being dropped is not supported
                if (GetUnSupportedDropTypes(element).Contains((data as DragContext).Data.GetType()))
                    return;

                // The index is taken from the pointer position at drop time, not from the marker.
                var index = FindInsertionIndex(sender as ItemsControl, args);

                ActiveQueueDropContext dropContext = null;
                // Payloads that are not IPlaylistDroppableItem produce no command. The marker is
                // still removed and the event still handled.
                if ((data as PlaylistItemDragContext).Data is IPlaylistDroppableItem)
                {
                    var item = (data as PlaylistItemDragContext).Data as IPlaylistDroppableItem;
                    dropContext = new ActiveQueueDropContext
                    {
                        ActiveQueueItem = item,
                        InsertIndex = index,
                        PlaylistItemDragBehviour = (data as PlaylistItemDragContext).PlaylistItemDragBehviour,
                    };
                }

                // Check to see if we can insert into the ActiveQueue this could not be a playlist item, e.g. it could be a Session or Artist etc...
                if (dropContext != null)
                {
                    var command = GetPreviewDropCommand(element);
                    command?.Execute(dropContext);
                }

                // Removed here as well as in DragLeave, so the marker goes away when a drop ends
                // the drag.
                DetachAdorners();

                args.Handled = true;
            };

            element.PreviewDragOver += (sender, args) =>
            {
                var adornerLayer = AdornerLayer.GetAdornerLayer(element);
                var itemsControl = (ItemsControl)sender;
                var data = args.Data.GetData(args.Data.GetFormats()[0]);
                if (data is not PlaylistItemDragContext)
                    return;
                // quit if the data being dropped is not supported
                if (GetUnSupportedDropTypes(element).Contains((data as PlaylistItemDragContext).Data.GetType()))
                    return;

                if ((data as PlaylistItemDragContext).PlaylistItemDragBehviour == PlaylistItemDragBehviour.Move)
                {
                    if ((data as PlaylistItemDragContext).Guid.ToString() != ((FrameworkElement)element).Tag.ToString())
                        return;
                }


                // Check if mouse is near the left or right border of the ScrollView and scroll
                ScrollViewer scrollView = Helpers.UIHelper.FindParentByName<ScrollViewer>(itemsControl, "PlayQueueScrollView");
                // Within 20 px of either edge, each DragOver shifts the view by 5 px. In a 400 px
                // wide viewer, X = 12 scrolls left and X = 385 (over 380) scrolls right. The speed
                // depends on how often DragOver fires.
                double proximityThreshold = 20; // Adjust this to set the threshold for proximity detection
                double scrollSpeed = 5; // Adjust this to set the scrolling speed

                if (scrollView != null)
                {
                    var mousePosition = args.GetPosition(scrollView);

                    if (mousePosition.X < proximityThreshold)
                    {

                        // Mouse is near the left border, scroll to the left
                        scrollView.ScrollToHorizontalOffset(scrollView.HorizontalOffset - scrollSpeed);
                    }
                    else if (mousePosition.X > scrollView.ActualWidth - proximityThreshold)
                    {
                        // Mouse is near the right border, scroll to the right
                        scrollView.ScrollToHorizontalOffset(scrollView.HorizontalOffset + scrollSpeed);
                    }
                }

                // The marker's target item is fixed when the marker is created. Later DragOver
                // events only move it above or below that same item until it is detached.
                if (_insertAdorner == null)
                {
                    var targetItem = GetItemContainer(itemsControl, args);

                    if (targetItem != null)
                    {
                        _insertAdorner = new InsertAdorner(
                            Helper.IsPointInTopHalf
                            (targetItem, args, false), false, targetItem, adornerLayer);
                    }
                    else
                    {
                        // With no item container, the marker is anchored on the control itself and
                        // shown at the top.
                        _insertAdorner = new InsertAdorner(true, false, element, adornerLayer);

                    }
                }

                else
                {
                    var aboveMiddle = Helper.IsPointInTopHalf(_insertAdorner.AdornedElement, args, false);
                    _insertAdorner.UpdatePosition(aboveMiddle);
                }


                args.Handled = true;
            };

            element.PreviewDragEnter += (sender, args) =>
            {
                args.Handled = true;
            };

            element.PreviewDragLeave += (sender, args) =>
            {
                DetachAdorners();
                args.Handled = true;
            };
        }

        /// <summary>
        /// Falls back to the first item when the pointer is left of the gap before the first item,
        /// otherwise to the last item. The gap defaults to 50 px for other controls, so X = 30
        /// picks item 0.
        /// </summary>
        private static UIElement GetItemContainer(ItemsControl itemsControl, DragEventArgs args)
        {

            var itemAtThisMousePosition = itemsControl.InputHitTest(args.GetPosition(itemsControl));

            var targetItem = Helper.GetItemContainerFromPoint(itemsControl, itemsControl, args.GetPosition(itemsControl));
            // If the targetItem is null, use the first or the last item
            if (targetItem == null)
            {

                var gapToFirst = (itemsControl as ActiveQueueItemsControl)?.GapToFirstItem ?? 50;

                if (args.GetPosition(itemsControl).X < gapToFirst)
                {
                    targetItem = Helper.GetItemContainerFromItemIndex(itemsControl, 0);
                }
                else
                {
                    targetItem = Helper.GetItemContainerFromItemIndex(itemsControl, itemsControl.Items.Count - 1);
                }
            }

            return targetItem;
        }

        private static void DetachAdorners()
        {
            if (_insertAdorner != null)
            {
                _insertAdorner.Destroy();
                _insertAdorner = null;
            }
        }

        /// <summary>
        /// Top half of the hovered item gives its index; bottom half gives the next one. For
        /// example, the lower half of item 2 gives 3. With no container, the item is appended at
        /// Items.Count.
        /// </summary>
        private static int FindInsertionIndex(ItemsControl itemsControl, DragEventArgs e)
        {
            var positionRelativeToItem = GetItemContainer(itemsControl, e);

            // Get the target item by hit testing at the mouse position

            if (positionRelativeToItem != null)
            {
                // Get the index of the target item
                var targetIndex = itemsControl.ItemContainerGenerator.IndexFromContainer(positionRelativeToItem);

                // Determine if the drop position is above or below the target item
                if (Helper.IsPointInTopHalf(positionRelativeToItem, e, false))
                {
                    // Drop position is above the target item, insert at the target index
                    return targetIndex;
                }
                else
                {
                    // Drop position is below the target item, insert at the next index
                    return targetIndex + 1;
                }
            }

            // Target item not found, append at the end
            return itemsControl.Items.Count;
        }
    }
}
