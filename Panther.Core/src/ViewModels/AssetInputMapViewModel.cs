/*
 * View model for an InputMap asset that allows flexible window assignment only when the
 * connector's configuration info permits adding it to the current canvas.
 */
using MvvmCross.Commands;
using Panther.Core.Devices;
using Panther.Core.Model;
using Panther.Core.Model.DragAndDrop;
using Panther.Core.Networking;

namespace Panther.Core.ViewModels
{
	public class AssetInputMapViewModel : AssetWindowSourceViewModel<InputMap>
	{
        public override bool CanAssignFlexibleWindow => ItemT.InputConnector.Configuration.ConfigurationInfo.CanAdd(ItemT.InputConnector, Canvas);

        public override void AddWindowSourceToCanvas(object location)
        {
            // A location that is not a PortablePoint is sent as null.
            Messenger?.Publish(new WindowSourceAddToCanvasMessage(this, Item, location as PortablePoint, WindowScalerType.Flexible));
        }
    }
}
