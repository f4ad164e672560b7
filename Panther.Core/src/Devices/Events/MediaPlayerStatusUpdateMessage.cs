using MvvmCross.Plugin.Messenger;
using Panther.Core.Model;

namespace Panther.Core.Devices.Events
{
    /// <summary>
    /// A media channel's player reports its status as the unit words it (e.g. "Idle", "Playing").
    /// </summary>
    public class MediaPlayerStatusUpdateMessage : MvxMessage
    {
        public MediaPlayerStatusUpdateMessage(object sender, Media4KInputConnector channel, string status) : base(sender)
        {
            Channel = channel;
            Status = status;
        }

        public Media4KInputConnector Channel { get; }

        public string Status { get; }
    }
}
