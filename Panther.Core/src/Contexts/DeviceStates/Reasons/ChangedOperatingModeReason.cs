/*
 * Reason for a disconnect caused by a reboot to change operating mode: code
 * LSE_CHANGED_OPERATING_MODE, with Exception set to null.
 */
using System;
using Panther.Core;

namespace Panther.Core.Contexts.DeviceStates.Reasons
{
    public class ChangedOperatingModeReason : ReasonBase
    {
        public ChangedOperatingModeReason()
        {
            Code = (int)LoginServiceErrors.LSE_CHANGED_OPERATING_MODE;
            Message = @"You were disconnected from your device
because of a reboot to change the operating mode";
            Exception = null;
        }
    }
}
