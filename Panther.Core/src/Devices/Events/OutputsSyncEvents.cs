/*
 * Applies outputs-sync property changes to the layouts' OutputsSync object, and ignores them while
 * the device is unsynced.
 */
using Panther.Core.Model;
using System.Collections.Generic;

namespace Panther.Core.Devices.Events
{
    // sourcelink share
    public class OutputsSyncEvents : EventBase
    {
        public const string CategoryID = "OUTPUTS_SYNC";
        public OutputsSyncEvents() : base(CategoryID)
        {

        }

        // NOTE: Events for data update handled by the Factory
        public bool PROPERTY_CHANGED(IList<string> data)
        {
            if (Device.SyncStatusWithDevice != SyncStatus.Unsynced)
            {
                // Here the first item is the property name and the second is the value, with no
                // object name. Any null link skips the update.
                Device?.Configuration?.Layouts?.OutputsSync?.SetPropertyFromString(data[0], data[1], true);
            }

            return true;
        }
    }
}
