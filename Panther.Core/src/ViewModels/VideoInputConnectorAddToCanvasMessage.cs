/*
 * A messenger message asking for a video input connector to be placed on the canvas. It carries
 * the connector, a location point and the window scaler type, all settable after construction.
 */
#nullable enable
using MvvmCross.Plugin.Messenger;

using Panther.Core.Model;
using Panther.Core.Model.DragAndDrop;


namespace Panther.Core.ViewModels
{
    public class VideoInputConnectorAddToCanvasMessage : MvxMessage
    {
        public VideoInputConnectorAddToCanvasMessage(object sender, VideoInputConnector input, PortablePoint location, WindowScalerType scalerType) : base(sender)
        {
            Input = input;
            Location = location;
            ScalerType = scalerType;
        }

        public VideoInputConnector Input
        {
            get;
            set;
        }

        public PortablePoint Location
        {
            get;
            set;
        }

        public WindowScalerType ScalerType
        {
            get;
            set;
        }
    }
}
