/*
 * Reason for a disconnect after network settings changed: code LSE_CHANGED_NETWORK_SETTINGS and a
 * two-line message, with no exception.
 */
using Panther.Core;

namespace Panther.Core.Contexts.DeviceStates.Reasons
{
    public class ChangedNetworkSettingsReason : ReasonBase
    {
        public ChangedNetworkSettingsReason()
        {
            Code = (int)LoginServiceErrors.LSE_CHANGED_NETWORK_SETTINGS;
            Message = @"You were disconnected from your device
because the network settings changed";
        }
    }
}
