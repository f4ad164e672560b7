/*
 * Reason for a disconnect after the device failed to reply in time: code LSE_TIMEOUT, a two-line
 * message and the exception.
 */
using System;
using Panther.Core;

namespace Panther.Core.Contexts.DeviceStates.Reasons
{
    public class TimeoutReason : ReasonBase
    {
        public TimeoutReason(Exception e)
        {
            Code = (int) LoginServiceErrors.LSE_TIMEOUT;
            Message = @"You were disconnected from your device
because of a timeout waiting for the device to reply.";
            Exception = e;
        }
    }
}
