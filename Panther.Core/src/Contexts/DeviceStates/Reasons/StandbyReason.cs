/*
 * Standby disconnect reason with code LSE_DEVICE_STANDBY and a fixed message. The exception-taking
 * constructor chains to the parameterless one, then stores the exception.
 */
using System;
using Panther.Core;

namespace Panther.Core.Contexts.DeviceStates.Reasons
{
    public class StandbyReason : ReasonBase
    {
        public StandbyReason() : base()
        {
            Code = (int)LoginServiceErrors.LSE_DEVICE_STANDBY;
            Message = @"You were disconnected from your device
because the device has powered down to standby";
        }

        public StandbyReason(Exception e) : this()
        {
            Exception = e;
        }
    }
}
