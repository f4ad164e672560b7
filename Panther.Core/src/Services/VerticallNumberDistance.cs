/*
 * Orders candidates for vertical lines. When the base ordering ties and both candidates have a
 * snap item, it breaks the tie using each item's rotated bounding box relative to the target
 * rectangle's left and right edges. A returned -1 ranks this candidate first, so Min selects it.
 */
using Panther.Core.Model;
using System;

namespace Panther.Core.Services
{
    public class VerticallNumberDistance : NumberDistance2
    {
        public VerticallNumberDistance(PortableRect targetRect, int targetEdge, int linePosition, Model.IPlaceableItem snapItem = null, ResizeEdge resizeEdge = ResizeEdge.None) : base(targetRect, targetEdge, linePosition, snapItem, resizeEdge)
        {

        }

        public override int CompareTo(NumberDistance2 other)
        {
            int comparison = base.CompareTo(other);
            // The tiebreak runs only when both candidates belong to items; otherwise the base
            // result stands.
            if (comparison == 0 && SnapItem is not null && other.SnapItem is not null)
            {
                TransformableRect rect = new TransformableRect(SnapItem.CanvasLeft, SnapItem.CanvasTop, SnapItem.CanvasWidth, SnapItem.CanvasHeight);
                rect.RotateTransform(SnapItem.CanvasRotation);
                var itemRect = rect.BoundingBox;

                // Overlap is tested strictly on the left and right edges. An item that overlaps
                // wins over one that does not.
                bool itemOverlaps = TargetRect.Left > itemRect.Left && TargetRect.Left < itemRect.Right || TargetRect.Right > itemRect.Left && TargetRect.Right < itemRect.Right;

                TransformableRect otherRect = new TransformableRect(other.SnapItem.CanvasLeft, other.SnapItem.CanvasTop, other.SnapItem.CanvasWidth, other.SnapItem.CanvasHeight);
                otherRect.RotateTransform(other.SnapItem.CanvasRotation);
                var otherItemRect = otherRect.BoundingBox;

                bool otherOverlaps = TargetRect.Left > otherItemRect.Left && TargetRect.Left < otherItemRect.Right || TargetRect.Right > otherItemRect.Left && TargetRect.Right < otherItemRect.Right;
                // When both items overlap or neither does, the decision falls through to the
                // horizontal gap.
                if (itemOverlaps != otherOverlaps)
                {
                    return itemOverlaps ? -1 : 1;
                }
                double itemDiff;
                double otherItemDiff;

                // For example, a target spanning 0 to 50 and an item spanning 80 to 200 give a gap
                // of 80 - 50 = 30. A target to the right of the item gives target left minus item
                // right instead.
                itemDiff = TargetRect.Left < itemRect.Left ? itemRect.Left - TargetRect.Right : TargetRect.Left - itemRect.Right;
                otherItemDiff = TargetRect.Left < otherItemRect.Left ? otherItemRect.Left - TargetRect.Right : TargetRect.Left - otherItemRect.Right;

                comparison = CompareItemDistance(itemDiff, otherItemDiff);
            }
            return comparison;
        }
    }
}
