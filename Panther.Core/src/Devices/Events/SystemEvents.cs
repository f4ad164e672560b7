using System;
using System.Collections.Generic;

namespace Panther.Core.Devices.Events
{
    // the unit itself: its power mode
    public class SystemEvents : EventBase
    {
        public const string CategoryID = "SYSTEM";

        public SystemEvents() : base(CategoryID)
        {

        }

        /// <summary>
        /// data[0] is the power mode the unit went into, named as in DevicePowerModes (Standby,
        /// Resuming, Resumed); any other value is not handled.
        /// </summary>
        public bool POWER_MODE_CHANGED(IList<string> data)
        {
            if (!Enum.TryParse<DevicePowerModes>(data[0], true, out var devicePowerMode))
            {
                return false;
            }

            Messenger.Publish(new DevicePowerModeChangedMessage(this, devicePowerMode));

            return true;
        }
    }
}
