/*
 * Reason for a disconnect by factory reset: code LSE_FACTORY_RESET and a two-line message.
 */
using Panther.Core;

namespace Panther.Core.Contexts.DeviceStates.Reasons
{
    public class FactoryResetReason : ReasonBase
    {
        public FactoryResetReason()
        {
            Code = (int) LoginServiceErrors.LSE_FACTORY_RESET;
            Message = @"You were disconnected from your device
because of a factory reset";
        }
    }
}
