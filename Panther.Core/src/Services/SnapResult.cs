/*
 * Carries the chosen candidate for each axis together with flags for whether that axis is snapped
 * and whether it should snap. A call with four arguments binds to the first constructor, because
 * C# prefers the overload without optional parameters. The six-argument form chains to it and then
 * sets the ShouldSnap flags, and the parameterless form leaves the candidates null and the flags
 * false.
 */
namespace Panther.Core.Services
{
    public class SnapResult
    {
        public SnapResult(NumberDistance2 closestHorizontal, NumberDistance2 closestVertical, bool isSnappedToX, bool isSnappedToY)
        {
            ClosestHorizontal = closestHorizontal;
            ClosestVertical = closestVertical;
            IsSnappedToX = isSnappedToX;
            IsSnappedToY = isSnappedToY;
        }

        public SnapResult(NumberDistance2 closestHorizontal, NumberDistance2 closestVertical, bool isSnappedToX, bool isSnappedToY, bool shouldSnapToX = false, bool shouldSnapToY = false) : this( closestHorizontal, closestVertical, isSnappedToX, isSnappedToY)
        {
            ShouldSnapToX = shouldSnapToX;
            ShouldSnapToY = shouldSnapToY;
        }

        public SnapResult()
        {
            
        }

        public NumberDistance2 ClosestHorizontal { get; set; }

        public NumberDistance2 ClosestVertical { get; set; }

        public bool IsSnappedToX { get; set; }

        public bool IsSnappedToY { get; set; }

        public bool ShouldSnapToX { get; set; }

        public bool ShouldSnapToY { get; set; }
    }
}
