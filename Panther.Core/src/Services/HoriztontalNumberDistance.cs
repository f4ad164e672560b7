using Panther.Core.Model;
using System;

namespace Panther.Core.Services
{
    public class HoriztontalNumberDistance : NumberDistance2
    {
        public HoriztontalNumberDistance(PortableRect targetRect, int targetEdge, int linePosition, Model.IPlaceableItem snapItem = null, ResizeEdge resizeEdge = ResizeEdge.None) : base(targetRect, targetEdge, linePosition, snapItem, resizeEdge)
        {

        }

        /// <summary>
        /// Breaks ties between lines at equal distance and position by favouring the snap item
        /// whose vertical extent the target overlaps, and otherwise the one with the smaller
        /// vertical gap.
        /// </summary>
        public override int CompareTo(NumberDistance2 other)
        {
            int comparison = base.CompareTo(other);
            if (comparison == 0 && SnapItem is not null && other.SnapItem is not null)
            {
                // Item is horizontal
                TransformableRect rect = new TransformableRect(SnapItem.CanvasLeft, SnapItem.CanvasTop, SnapItem.CanvasWidth, SnapItem.CanvasHeight);
                rect.RotateTransform(SnapItem.CanvasRotation);
                var itemRect = rect.BoundingBox;

                // Overlap here means a target edge lies strictly inside the item's span, so
                // touching edges do not count. An item wins only if the other does not overlap as well.
                TransformableRect otherRect = new TransformableRect(other.SnapItem.CanvasLeft, other.SnapItem.CanvasTop, other.SnapItem.CanvasWidth, other.SnapItem.CanvasHeight);
                otherRect.RotateTransform(other.SnapItem.CanvasRotation);
                var otherItemRect = otherRect.BoundingBox;
                bool otherOverlaps = TargetRect.Top > otherItemRect.Top && TargetRect.Top < otherItemRect.Bottom || TargetRect.Bottom > otherItemRect.Top && TargetRect.Bottom < otherItemRect.Bottom;

                if (TargetRect.Top > itemRect.Top && TargetRect.Top < itemRect.Bottom || TargetRect.Bottom > itemRect.Top && TargetRect.Bottom < itemRect.Bottom)
                {
                    // is one item overlapping in the y in the other?
                    // if so default to that one. 
                    return otherOverlaps ? 0 : -1;
                }

                if (otherOverlaps)
                {
                    return 1;
                }

                double itemDiff;
                double otherItemDiff;

                // The gap is between facing edges. For example, a target spanning 100–200 and an
                // item at 250–300 give 250 - 200 = 50.
                itemDiff = TargetRect.Top < itemRect.Top ? itemRect.Top - TargetRect.Bottom : TargetRect.Top - itemRect.Bottom;
                otherItemDiff = TargetRect.Top < otherItemRect.Top ? otherItemRect.Top - TargetRect.Bottom : TargetRect.Top - otherItemRect.Bottom;

                comparison = CompareItemDistance(itemDiff, otherItemDiff);
            }
            return comparison;
        }
    }
}
