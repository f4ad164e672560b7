/*
 * Reason for a disconnect after the computer's power mode changed. It holds code
 * LSE_POWER_MODE_CHANGE and keeps the mode in PowerMode. The mode's text is appended to the
 * message.
 */
using Panther.Core;
using Panther.Core.Services;

namespace Panther.Core.Contexts.DeviceStates.Reasons
{
    public class PowerChangedReason : ReasonBase
    {
        public PowerModes PowerMode { get; private set; }

        public PowerChangedReason(PowerModes powerMode) : base()
        {
            Code = (int) LoginServiceErrors.LSE_POWER_MODE_CHANGE;
            Message = @"You were disconnected from your device
because your computer power mode changed to " + powerMode;
            PowerMode = powerMode;
        }
    }
}
