/*
 * Snap-line service for the editor: it builds lines from a device configuration, then returns the
 * nearest horizontal and vertical candidates for a rectangle or a point during a resize.
 * SuspendUpdates pairs with ResumeUpdates, which takes the placeable items to work from.
 */
using Panther.Core.Devices;
using Panther.Core.Model;
using Panther.Core.Services;
using Panther.Core.ViewModels;
using System.Collections.Generic;

namespace Panther.Core.Providers.Snap
{
    public interface ISnapProvider
    {
        bool SnapEnabled { get; }
        void GenerateSnapLines(DeviceConfiguration configuration);

        (List<NumberDistance2>, List<NumberDistance2>) GetClosestItems(EditorItemViewModel targetItemVM, PortableRect itemRect, PortableRect targetRectBezel, ResizeEdge resizeEdge);

        (NumberDistance2, NumberDistance2) GetClosestItemsToPoint(EditorItemViewModel targetItemVM, PortablePoint targetPoint, PortablePoint targetPointWithBezel, PortableRect targetRect, ResizeEdge resizeEdge);

        void SuspendUpdates();

        void ResumeUpdates(IEnumerable<IPlaceableItem> placeableItems);
    }
}
