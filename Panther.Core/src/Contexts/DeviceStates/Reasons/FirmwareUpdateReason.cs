/*
 * Reason for a disconnect while the device updates: code LSE_FIRMWARE_UPDATE and a two-line
 * message.
 */
using Panther.Core;

namespace Panther.Core.Contexts.DeviceStates.Reasons
{
    public class FirmwareUpdateReason : ReasonBase
    {
        public FirmwareUpdateReason()
        {
            Code = (int) LoginServiceErrors.LSE_FIRMWARE_UPDATE;
            Message = @"You were disconnected from your device
because the device is updating";
        }
    }
}
