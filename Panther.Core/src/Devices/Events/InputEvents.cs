/*
 * Applies input events to the matching input connector, which is found by the full name in the
 * first data item. The second and third items are the property name and value. Each handler does
 * nothing while the device is unsynced, and returns true either way.
 */
using Panther.Core.Devices.Scoping;
using Panther.Core.Model;
using System.Collections.Generic;
using System.Linq;

namespace Panther.Core.Devices.Events
{
    // inputConnector change
    public class InputEvents : EventBase
    {
        public const string CategoryID = "INPUT";
        public InputEvents() : base(CategoryID)
        {

        }

        public bool STATUS_GROUP(IList<string> data)
        {
            if (Device.SyncStatusWithDevice != SyncStatus.Unsynced)
            {
                var channel = GetChannel(data[0]);
                var name = data[1];
                var value = data[2];

                // Unlike PROPERTY_CHANGED, this status update is applied without suspending
                // immediate mode.
                channel?.SetPropertyFromString(name, value, true);
            }

            return true;
        }

        // NOTE: Events for data update handled by the Factory
        public bool PROPERTY_CHANGED(IList<string> data)
        {
            if (Device.SyncStatusWithDevice != SyncStatus.Unsynced)
            {
                var channel = GetChannel(data[0]);
                var name = data[1];
                var value = data[2];

                // The using declaration holds the suspension until the method returns; the braces
                // below only form a block.
                using var suspendImmediateMode = new SuspendImmediateMode(Device);
                {
                    channel?.SetPropertyFromString(name, value, true);
                }
            }

            return true;
        }

        public bool SOURCELINK_SYNC_CHANGED(IList<string> data)
        {
            if (Device.SyncStatusWithDevice != SyncStatus.Unsynced)
            {
                // The as cast yields null for a connector that is not a video input, so such
                // events are dropped, like those with unmatched names.
                var channel = GetChannel(data[0]) as VideoInputConnector;
                var name = data[1];
                var value = data[2];
                
                channel?.SourceLink?.SetPropertyFromString(name, value, true);
            }

            return true;
        }

        private InputConnector GetChannel(string channelName)
        {
            return Device.Configuration.AllInputs.FirstOrDefault(i => i.FullName == channelName);
        }
    }
}
