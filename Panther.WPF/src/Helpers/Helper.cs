using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Panther.WPF.Helpers
{
    /// <summary>
    /// Hit testing of ItemsControl items for the drag and drop behaviours.
    /// </summary>
    public static class Helper
    {
        /// <summary>
        /// The data item under the point (relative to the items control), or null over no item.
        /// </summary>
        public static object GetDataObjectFromItemsControl(ItemsControl itemsControl, Point point)
        {
            var container = GetItemContainerFromPoint(itemsControl, point);
            return container == null ? null : itemsControl.ItemContainerGenerator.ItemFromContainer(container);
        }

        public static UIElement GetItemContainerFromPoint(ItemsControl itemsControl, Point point)
        {
            return GetItemContainerFromPoint(itemsControl, itemsControl, point);
        }

        /// <summary>
        /// The item container of itemsControl under the point, which is relative to relativeTo.
        /// </summary>
        public static UIElement GetItemContainerFromPoint(ItemsControl itemsControl, ItemsControl relativeTo, Point point)
        {
            if (relativeTo != itemsControl)
            {
                point = relativeTo.TranslatePoint(point, itemsControl);
            }
            var hit = itemsControl.InputHitTest(point) as DependencyObject;
            while (hit != null && hit != itemsControl)
            {
                if (hit is UIElement element && itemsControl.ItemContainerGenerator.IndexFromContainer(hit) >= 0)
                {
                    return element;
                }
                hit = hit is Visual ? VisualTreeHelper.GetParent(hit) : LogicalTreeHelper.GetParent(hit);
            }
            return null;
        }

        public static UIElement GetItemContainerFromItemIndex(ItemsControl itemsControl, int index)
        {
            return index < 0 ? null : itemsControl.ItemContainerGenerator.ContainerFromIndex(index) as UIElement;
        }

        public static UIElement GetItemContainerFromItem(ItemsControl itemsControl, object item)
        {
            return itemsControl.ItemContainerGenerator.ContainerFromItem(item) as UIElement;
        }

        /// <summary>
        /// Whether the drag point lies in the first half of the element: the top half, or the left half when
        /// horizontal.
        /// </summary>
        public static bool IsPointInTopHalf(UIElement element, DragEventArgs e, bool isHorizontal)
        {
            var point = e.GetPosition(element);
            var size = element.RenderSize;
            return isHorizontal ? point.X < size.Width / 2 : point.Y < size.Height / 2;
        }
    }
}
