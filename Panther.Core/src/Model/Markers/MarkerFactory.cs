/*
 * Maps a marker type ID of "Rectangle", "Ellipse" or "Triangle" to that subclass, built through
 * the given model builder. Any other ID, including null, returns null.
 */
using Panther.Core.Devices;


namespace Panther.Core.Model.Markers
{
    public class MarkerFactory
    {
        public Marker Create(IModelBuilder modelBuilder, string id, object initObject = null)
        {
            return id switch
            {
                RectangleMarker.MarkerTypeID => modelBuilder.Create<RectangleMarker>(initObject),
                EllipseMarker.MarkerTypeID => modelBuilder.Create<EllipseMarker>(initObject),
                TriangleMarker.MarkerTypeID => modelBuilder.Create<TriangleMarker>(initObject),
                _ => null,
            };
        }
    }
}
