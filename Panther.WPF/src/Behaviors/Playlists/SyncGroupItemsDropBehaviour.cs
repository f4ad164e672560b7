/*
 * Attached properties that make an items control a drop target where a dragged playlist item lands
 * on, rather than between, existing items. Setting PreviewDropCommand wires tunnelling drag
 * handlers once per element. While dragging over, a ReplaceAdorner marks the container under the
 * pointer; on drop, the hovered item's index and the dragged IPlaylistDroppableItem go to the
 * command in an ActiveQueueDropContext. Both handlers accept only a PlaylistItemDragContext in the
 * first data format, reject payload types listed in UnSupportedDropTypes, and allow a Move only
 * when the drag's Guid matches the control's Tag. The marker and its target live in static fields
 * shared by every element using this behaviour.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

using Panther.WPF.Behaviors.DragDrop;
using Panther.Core.ViewModels;
using Panther.Core.Model.Playlists;
using Panther.Core.Model.DragAndDrop;

using Panther.WPF.Controls.Playlists;
using Panther.WPF.Helpers;

namespace Panther.WPF.Behaviors.Playlists
{
    public static class SyncGroupItemsDropBehaviour
    {
        /// <summary>
        /// The callback never reads the value itself; a change only recomputes AllowDrop from the
        /// DataContext at that moment.
        /// </summary>
        public static readonly DependencyProperty CanDropProperty = DependencyProperty.RegisterAttached("CanDrop", typeof(bool), typeof(SyncGroupItemsDropBehaviour), new
                PropertyMetadata(CanDropPropertyChangedCallBack));

        /// <summary>
        /// The default list is a single instance shared by every element that hasn't set its own,
        /// so by default no payload type is rejected.
        /// </summary>
        public static readonly DependencyProperty UnSupportedDropTypesProperty = DependencyProperty.RegisterAttached("UnSupportedDropTypes", typeof(IEnumerable<Type>), typeof(SyncGroupItemsDropBehaviour), new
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

            // True when the DataContext doesn't implement ISupportsDragDrop, null included;
            // otherwise it follows CanInsertItems.
            element.AllowDrop = element.DataContext is not ISupportsDragDrop ||
                                (element.DataContext as ISupportsDragDrop).CanInsertItems; // Default to true for legacy programming
        }
        static ReplaceAdorner _replaceAdorner;
        /// <summary>
        /// Container the current marker sits on; it is left stale after a detach, which does no
        /// harm because it is only compared while _replaceAdorner is set.
        /// </summary>
        static UIElement _replaceTarget;
        static readonly DependencyProperty PreviewDropCommandProperty = DependencyProperty.RegisterAttached("PreviewDropCommand", typeof(ICommand), typeof(SyncGroupItemsDropBehaviour), new
                PropertyMetadata(PreviewDropCommandPropertyChangedCallBack));

        /// <summary>
        /// Per-element flag that keeps a later change of the command from subscribing the handlers
        /// a second time.
        /// </summary>
        static readonly DependencyProperty DropHandlersAttachedProperty = DependencyProperty.RegisterAttached("DropHandlersAttached", typeof(bool), typeof(SyncGroupItemsDropBehaviour), new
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

            // Runs before the guard, so every command change re-enables dropping even when
            // handlers already exist.
            element.AllowDrop = true;

            if ((bool)element.GetValue(DropHandlersAttachedProperty))
                return;
            element.SetValue(DropHandlersAttachedProperty, true);

            element.PreviewDrop += (sender, args) => {

                var data = args.Data.GetData(args.Data.GetFormats()[0]);
                if (data is not PlaylistItemDragContext)
                    return;

                if ((data as PlaylistItemDragContext).PlaylistItemDragBehviour == PlaylistItemDragBehviour.Move)
                {
                    // Moves are accepted only within the control they started in: the drag's Guid
                    // string must equal the element's Tag string, so Tag must be non-null for a
                    // Move.
                    if ((data as DragContext).Guid.ToString() != ((FrameworkElement)element).Tag.ToString())
                        return;
                }

                // quit if the data being dropped is not supported
                if (GetUnSupportedDropTypes(element).Contains((data as DragContext).Data.GetType()))
                                return;
                
                // The index of the hovered item itself, matching the item the marker highlighted.
                var index = FindInsertionIndex(sender as ItemsControl, args);

                ActiveQueueDropContext dropContext = null;
                // Payloads that aren't IPlaylistDroppableItem leave dropContext null, so the
                // command is skipped, but the marker is still removed and the drop is still
                // handled.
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

                if (dropContext != null)
                {
                    var command = GetPreviewDropCommand(element);
                    command?.Execute(dropContext);
                }

                DetachAdorners();

                args.Handled = true;
            };

            element.PreviewDragOver += (sender, args) =>
            {
                // The element carrying these handlers must be an ItemsControl, or this cast
                // throws.
                var itemsControl = (ItemsControl)sender;
                var data = args.Data.GetData(args.Data.GetFormats()[0]);
                if (data is not PlaylistItemDragContext)
                    return;
                // quit if the data being dropped is not supported
                if (GetUnSupportedDropTypes(element).Contains((data as DragContext).Data.GetType()))
                                return;

                if ((data as PlaylistItemDragContext).PlaylistItemDragBehviour == PlaylistItemDragBehviour.Move)
                {
                    if ((data as PlaylistItemDragContext).Guid.ToString() != ((FrameworkElement)element).Tag.ToString())
                        return;
                }


                // Created on the item hovered and moved when another item is hovered. It stays
                // until DragLeave or a drop detaches it. If no container is found, no marker is shown.
                var targetItem = GetItemContainer(itemsControl, args);
                // Hovering a different container removes the old marker so a new one is built on
                // the new target below.
                if (_replaceAdorner != null && targetItem != _replaceTarget)
                    DetachAdorners();
                // If GetItemContainer returns null even after its first/last fallback, no marker
                // is shown, yet the event is still handled.
                if (_replaceAdorner == null)
                {
                    if (targetItem != null)
                    {
                        // The layer is looked up from the hovered item, not from the control.
                        var adornerLayer = AdornerLayer.GetAdornerLayer(targetItem);
                        _replaceAdorner = new ReplaceAdorner(targetItem, adornerLayer);
                        _replaceTarget = targetItem;
                    }
                }
                args.Handled = true;
            };

            element.PreviewDragEnter += (sender, args) =>
            {
                args.Handled = true;
            };

            // Leaving the element removes the marker; a drag that re-enters rebuilds it on the
            // next drag-over.
            element.PreviewDragLeave += (sender, args) =>
            {
                DetachAdorners();
                args.Handled = true;
            };
        }

        private static UIElement GetItemContainer(ItemsControl itemsControl, DragEventArgs args)
        {

            var targetItem = Helper.GetItemContainerFromPoint(itemsControl, itemsControl, args.GetPosition(itemsControl));
            // If the targetItem is null, use the first or the last item
            if (targetItem == null)
            {

                // Over a gap between items, a pointer left of GapToFirstItem (50 when the control
                // isn't an ActiveQueueItemsControl) picks the first container, anything else the
                // last; with 50, X = 30 gives item 0 and X = 400 gives item Count - 1.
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
            if (_replaceAdorner != null)
            {
                _replaceAdorner.Destroy();
                _replaceAdorner = null;
            }
        }

        /// <summary>
        /// With three items and the pointer over the second, this returns 1; the result is
        /// Items.Count only when no container is found at all.
        /// </summary>
        private static int FindInsertionIndex(ItemsControl itemsControl, DragEventArgs e)
        {
            var positionRelativeToItem = GetItemContainer(itemsControl, e);

            // Get the target item by hit testing at the mouse position

            if (positionRelativeToItem != null)
            {
                // Get the index of the target item
                var targetIndex = itemsControl.ItemContainerGenerator.IndexFromContainer(positionRelativeToItem);
                return targetIndex;
            }


            // Target item not found, append at the end
            return itemsControl.Items.Count;
        }
    }
}
