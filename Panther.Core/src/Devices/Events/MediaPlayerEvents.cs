using Panther.Core.Devices.Scoping;
using Panther.Core.Model;
using Panther.Core.Model.Playlists;
using System.Collections.Generic;
using System.Linq;

namespace Panther.Core.Devices.Events
{
    // media card player: its status (Idle, Playing, Paused, ...)
    public class MediaPlayerEvents : EventBase
    {
        public const string CategoryID = "MEDIA_PLAYER";

        public MediaPlayerEvents() : base(CategoryID)
        {

        }

        /// <summary>
        /// data[0] is the channel ("Slot3.In1"), data[1] the status of its player as PlayerStatus names it.
        /// </summary>
        public bool STATUS_CHANGED(IList<string> data)
        {
            // Channels are matched by full name; an unknown name gives null.
            var channel = Device.Configuration?.AllInputs.OfType<Media4KInputConnector>().FirstOrDefault(i => i.FullName == data[0]);

            if (channel != null && Device.SyncStatusWithDevice != SyncStatus.Unsynced)
            {
                // Immediate mode is suspended so the status from the device is not sent back to it.
                using var suspendImmediateMode = new SuspendImmediateMode(Device);
                channel.ActiveQueue.SetPropertyFromString(nameof(ActiveQueue.Status), data[1], true);
            }

            Messenger.Publish(new MediaPlayerStatusUpdateMessage(this, channel, data[1]));

            return true;
        }
    }
}
