/*
 * A messenger message asking for a video output connector to be placed on the canvas at a given
 * point. Both values are settable after construction.
 */
#nullable enable

using MvvmCross.Plugin.Messenger;

using Panther.Core.Model;


namespace Panther.Core.ViewModels
{
    public class VideoOutputConnectorAddToCanvasMessage : MvxMessage
    {
        public VideoOutputConnectorAddToCanvasMessage(object sender, VideoOutputConnector output, PortablePoint location) : base(sender)
        {
            Output = output;
            Location = location;
        }

        public VideoOutputConnector Output
        {
            get;
            set;
        }

        public PortablePoint Location
        {
            get;
            set;
        }
    }
}
