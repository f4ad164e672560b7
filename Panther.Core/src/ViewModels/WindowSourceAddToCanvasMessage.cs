/*
 * Messenger message asking for a window source to be added to a canvas at a point, with a given
 * scaler type.
 */
using MvvmCross.Plugin.Messenger;
using Panther.Core.Devices;
using Panther.Core.Model;
using Panther.Core.Model.DragAndDrop;

namespace Panther.Core.ViewModels
{
    public class WindowSourceAddToCanvasMessage : MvxMessage
    {
        /// <summary>
        /// addAllMaps defaults to false; AssetInputMapViewModel publishes without it, so its
        /// requests carry false.
        /// </summary>
        public WindowSourceAddToCanvasMessage(object sender, IWindowSource source, PortablePoint location, WindowScalerType scalerType, bool addAllMaps = false) : base(sender)
        {
            this.Source = source;
            this.Location = location;
            this.ScalerType = scalerType;
            this.AddAllMaps = addAllMaps;
        }

        public IWindowSource Source { get; set; }
        public PortablePoint Location { get; set; }
        public WindowScalerType ScalerType { get; set; }
        public bool AddAllMaps { get; set; }
    }
}
