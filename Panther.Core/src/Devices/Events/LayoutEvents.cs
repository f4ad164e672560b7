/*
 * Routes layout property-change events through an EventDebouncer, so a burst of changes to one
 * layout property applies only its latest value.
 */
using Panther.Core.Model;
using System.Collections.Generic;
using System.Linq;

namespace Panther.Core.Devices.Events
{
    public class LayoutEvents : EventBase
    {
        public const string CategoryID = "LAYOUT";
        EventDebouncer _eventDebouncer = new();

        public LayoutEvents() : base(CategoryID)
        {

        }

        // NOTE: Events for data update handled by the Factory
        public bool PROPERTY_CHANGED(IList<string> data)
        {
            if (Device.SyncStatusWithDevice != SyncStatus.Unsynced)
            {
                var layout = GetLayout(data[0]);
                // The task is not awaited, so the handler returns true at once. An unmatched
                // layout name still waits, then skips the write.
                _eventDebouncer.UpdatePropertyAsync(Device, layout, data);
            }

            return true;
        }

        private Layout GetLayout(string layoutName)
        {
            return Device.Configuration.Layouts.FirstOrDefault(c => c.FullName == layoutName);
        }
    }
}
