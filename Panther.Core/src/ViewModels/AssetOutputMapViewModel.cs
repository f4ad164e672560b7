/*
 * Publishes a message asking to place this output map on the canvas at the given point, or at null
 * when location isn't a PortablePoint.
 */
using Panther.Core.Model;

namespace Panther.Core.ViewModels
{
    public class AssetOutputMapViewModel : AssetViewportViewModel<OutputMap>
    {
        public override void AddViewportToCanvas(object location)
        {
            Messenger?.Publish(new ViewportAddToCanvasMessage(this, Item, location as PortablePoint));
        }
    }
}
