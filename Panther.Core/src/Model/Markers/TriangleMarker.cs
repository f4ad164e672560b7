/*
 * Triangle shape marker: its "Triangle" ID serves as display type, stored MarkerType and
 * MarkerFactory's lookup key.
 */
namespace Panther.Core.Model.Markers
{
    public class TriangleMarker : Marker
    {
        public const string MarkerTypeID = "Triangle";
        public override string DisplayType { get => MarkerTypeID; }
        public override string IconText { get => "\ue022"; }
        protected override string GetMarkerType()
        {
            return MarkerTypeID;
        }
    }
}
