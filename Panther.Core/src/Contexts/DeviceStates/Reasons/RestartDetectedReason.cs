/*
 * Reason for a disconnect after the device restarted: code LSE_RESTART_DETECTED and a two-line
 * message.
 */
using Panther.Core;

namespace Panther.Core.Contexts.DeviceStates.Reasons
{
    public class RestartDetectedReason : ReasonBase
    {
        public RestartDetectedReason() : base()
        {
            Code = (int) LoginServiceErrors.LSE_RESTART_DETECTED;
            Message = @"You were disconnected from your device
because the device restarted";
        }
    }
}
