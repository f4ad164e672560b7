/*
 * Pairs an editor item with the absolute gap between a target edge and a compared edge. Pairs sort
 * by that gap, with ties broken by the item's Left.
 */
using System;
using Panther.Core.ViewModels;

namespace Panther.Core.Services
{
    public class NumberDistance : IComparable<NumberDistance>
    {
        public NumberDistance(int target, int number, EditorItem item)
        {
            CompEdge = number;
            TargetEdge = target;
            // The absolute value makes the order irrelevant: target 10 with number 14, and target
            // 14 with number 10, both give 4.
            Distance = Math.Abs(target - number);
            Item = item;
        }

        public EditorItem Item { get; private set; }
        public int Distance { get; private set; }
        public int CompEdge { get; private set; }
        public int TargetEdge { get; private set; }

        public int CompareTo(NumberDistance other)
        {
            var result = Distance.CompareTo(other.Distance);

            if (result == 0)
            {
                // With equal distances, the item with the smaller Left sorts first.
                result = Item.Left.CompareTo(other.Item.Left);
            }

            return result;
        }
    }
}
