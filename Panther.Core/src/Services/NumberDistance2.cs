/*
 * Holds one snap candidate: the distance between an edge of the moving or resized item and a snap
 * line, plus the item that owns the line. Its ordering lets LINQ Min pick the best candidate, with
 * subclasses adding a tiebreak per axis.
 */
using Panther.Core.Model;
using System;

namespace Panther.Core.Services
{
    public abstract class NumberDistance2 : IComparable<NumberDistance2>
    {
        public NumberDistance2(PortableRect targetRect, int targetEdge, int linePosition, Model.IPlaceableItem snapItem = null, ResizeEdge resizeEdge = ResizeEdge.None)
        {
            TargetEdge = targetEdge;
            // The sign is kept so the offset can be applied directly; for example, targetEdge 100
            // and linePosition 130 give Delta -30 and AbsDelta 30.
            Delta = targetEdge - linePosition;
            LinePosition = linePosition;
            SnapItem = snapItem;
            TargetRect = targetRect;
            ResizeEdge = resizeEdge;
        }

        public int LinePosition { get; private set; }

        public int AbsDelta => Math.Abs(Delta);

        public int Delta { get; private set; }

        public int TargetEdge { get; private set; }

        public Model.IPlaceableItem SnapItem { get; set; }
        public PortableRect TargetRect { get; private set; }
        public ResizeEdge ResizeEdge { get; private set; }
        public bool IsSnapped => AbsDelta < 150;

        /// <summary>
        /// The smallest absolute distance ranks first. On a tie, the lower line position wins, so
        /// lines at 40 and 60 that are both 10 away order as 40 first.
        /// </summary>
        public virtual int CompareTo(NumberDistance2 other)
        {
            int comparison = this.AbsDelta.CompareTo(other.AbsDelta);
            if (comparison == 0)
            {
                comparison = this.LinePosition.CompareTo(other.LinePosition);
            }
            return comparison;
        }

        /// <summary>
        /// Determines which of two items is closer to the other
        /// </summary>
        /// <param name="itemDiff">Value representing item differences</param>
        /// <param name="otherItemDiff">Value representing item differences</param>
        /// <returns>-1 if item is closer, 0 if they are both the same distance, 1 if item is further</returns>
        protected int CompareItemDistance(double itemDiff, double otherItemDiff)
        {
            // Only magnitudes are compared, so gaps of -20 and 20 count as equal.
            itemDiff = Math.Abs(itemDiff);
            otherItemDiff = Math.Abs(otherItemDiff);
            if (itemDiff < otherItemDiff)
            {
                return -1;
            }
            else if (itemDiff == otherItemDiff)
            {
                return 0;
            }
            return 1;
        }
    }
}
