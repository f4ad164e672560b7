/*
 * Handles the unit's CANVAS events. Once the device is no longer unsynced, a property change is
 * matched to a configured canvas by full name and handed to a debouncer.
 */
using Panther.Core.Model;
using System.Collections.Generic;
using System.Linq;

namespace Panther.Core.Devices.Events
{
    public class CanvasEvents : EventBase
    {
        public const string CategoryID = "CANVAS";
        EventDebouncer _eventDebouncer = new();

        public CanvasEvents() : base(CategoryID)
        {

        }

        // data[0] canvas FullName, data[1] property, data[2] value
        public bool PROPERTY_CHANGED(IList<string> data)
        {
            // Events arriving while unsynced are dropped but still reported as handled.
            if (Device.SyncStatusWithDevice != SyncStatus.Unsynced)
            {
                // canvas is null when no configured canvas has that FullName.
                var canvas = Device.Configuration.Canvases.FirstOrDefault(c => c.FullName == data[0]);
                _eventDebouncer.UpdatePropertyAsync(Device, canvas, data);
            }

            return true;
        }
    }
}
