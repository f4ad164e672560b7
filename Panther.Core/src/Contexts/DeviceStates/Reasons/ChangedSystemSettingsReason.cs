/*
 * Reason for a disconnect because settings need a reboot: code LSE_CHANGED_SYSTEM_SETTINGS, a
 * two-line message, no exception.
 */
using Panther.Core;
using Panther.Core.Configurations;

namespace Panther.Core.Contexts.DeviceStates.Reasons
{
    public class ChangedSystemSettingsReason : ReasonBase
    {
        public ChangedSystemSettingsReason()
        {
            Code = (int)LoginServiceErrors.LSE_CHANGED_SYSTEM_SETTINGS;
            Message = @"You were disconnected from your device
because some settings require a reboot.";
        }
    }
}
