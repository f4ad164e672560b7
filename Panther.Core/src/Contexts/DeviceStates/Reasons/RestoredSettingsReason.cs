/*
 * Reason for a disconnect after settings were restored: code LSE_SETTINGS_RESTORED and a two-line
 * message.
 */
using Panther.Core;

namespace Panther.Core.Contexts.DeviceStates.Reasons
{
    public class RestoredSettingsReason : ReasonBase
    {
        public RestoredSettingsReason()
        {
            Code = (int) LoginServiceErrors.LSE_SETTINGS_RESTORED;
            Message = @"You were disconnected from your device
because the settings were restored";
        }
    }
}
