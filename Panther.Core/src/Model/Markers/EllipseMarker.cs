/*
 * Ellipse shape marker: supplies the "Ellipse" ID that Create stores in MarkerType and that
 * MarkerFactory matches on.
 */
namespace Panther.Core.Model.Markers
{
    public class EllipseMarker : Marker
    {
        public const string MarkerTypeID = "Ellipse";
        public override string DisplayType { get => MarkerTypeID; }
        public override string IconText { get => "\ue021"; }
        protected override string GetMarkerType()
        {
            return MarkerTypeID;
        }
    }
}
