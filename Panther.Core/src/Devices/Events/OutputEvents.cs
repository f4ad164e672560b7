using System.Collections.Generic;
using System.Linq;
using Panther.Core.Devices.Scoping;
using Panther.Core.Model;

namespace Panther.Core.Devices.Events
{
    // outputConnector change
    public class OutputEvents : EventBase
    {
        public const string CategoryID = "OUTPUT";
        public OutputEvents() : base(CategoryID)
        {

        }

        // outputconnector
        public bool STATUS_GROUP(IList<string> data)
        {
            if (Device.SyncStatusWithDevice != SyncStatus.Unsynced)
            {
                var channel = GetChannel(data[0]);
                var name = data[1];
                var value = data[2];

                // NOTE: Channels may write to their own properties and trigger events
                // | this could add lots of messages to the network feedback stack for streaming
                //   (when events are triggered from devices) it also causes a bit of latency while
                //   updates are synced
                // | keeping things tidy here by suspending immediate mode syncing to this
                //   to outputconnector, but this may mean changes to properties aren't directly
                //   reflected in the device (from channel code) Not ideal
                using var suspendImmediateMode = new SuspendImmediateMode(Device);
                {
                    // Immediate-mode syncing is suspended, so writes a channel makes to its own
                    // properties while handling this are not pushed back to the device.
                    channel?.SetPropertyFromString(name, value, true);
                }
            }

            return true;
        }

        public bool AUDIO_FOLLOW_WINDOW_CHANGED(IList<string> data)
        {
            if (Device.SyncStatusWithDevice != SyncStatus.Unsynced)
            {
                // Only audio outputs take this property; other connector types give null and the
                // event is ignored.
                var channel = GetChannel(data[0]) as AudioOutputConnector;
                // An unknown window name falls back to window number 1 rather than clearing the
                // setting.
                var number = GetWindow(data[1])?.Number ?? 1;

                // NOTE: see above
                using var suspendImmediateMode = new SuspendImmediateMode(Device);
                {
                    // The window is stored by number, converted to a string for the shared string
                    // setter.
                    channel?.SetPropertyFromString("AudioFollowWindow", number.ToString(), true);
                }
            }

            return true;
        }

        // NOTE: Events for data update handled by the Factory
        public bool PROPERTY_CHANGED(IList<string> data)
        {
            if (Device.SyncStatusWithDevice != SyncStatus.Unsynced)
            {
                var channel =  GetChannel(data[0]);
                var name = data[1];
                var value = data[2];

                // NOTE: see above
                using var suspendImmediateMode = new SuspendImmediateMode(Device);
                {
                    channel?.SetPropertyFromString(name, value, true);
                }
            }

            return true;
        }

        /// <summary>
        /// Outputs are matched by full name; no match gives null and updates are skipped.
        /// </summary>
        private OutputConnector GetChannel(string channelName)
        {
            return Device.Configuration.AllOutputs.FirstOrDefault(i => i.FullName == channelName);
        }

        private Window GetWindow(string windowName)
        {
            return Device.Configuration.Windows.FirstOrDefault(w => w.FullName == windowName);
        }
    }
}
