/*
 * Applies a region property change reported by the unit to the matching region, but only while the
 * device is not unsynced, and with immediate mode suspended so the change is not sent back to the
 * unit.
 */
using Panther.Core.Devices.Scoping;
using System.Collections.Generic;
using System.Linq;

namespace Panther.Core.Devices.Events
{
    public class RegionEvents : EventBase
    {
        public const string CategoryID = "REGION";

        public RegionEvents() : base(CategoryID)
        {

        }

        // data[0] region FullName, data[1] property, data[2] value
        public bool PROPERTY_CHANGED(IList<string> data)
        {
            if (Device.SyncStatusWithDevice != SyncStatus.Unsynced)
            {
                var region = Device.Configuration.Regions.FirstOrDefault(r => r.FullName == data[0]);

                using var suspendImmediateMode = new SuspendImmediateMode(Device);
                {
                    // An unknown region name changes nothing, and the handler still returns true.
                    region?.SetPropertyFromString(data[1], data[2], true);
                }
            }

            return true;
        }
    }
}
