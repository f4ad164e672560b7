/*
 * Rectangle shape marker: its "Rectangle" ID serves as the display type, the MarkerType that
 * Create writes, and MarkerFactory's lookup key.
 */
namespace Panther.Core.Model.Markers
{
    public class RectangleMarker : Marker
    {
        public const string MarkerTypeID = "Rectangle";
        public override string DisplayType { get => MarkerTypeID; }
        public override string IconText { get => "\ue020"; }
        protected override string GetMarkerType()
        {
            return MarkerTypeID;            
        }
    }
}
