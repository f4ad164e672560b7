/*
 * Reason for a disconnect the user started locally: code LSE_LOCALLY_TRIGGERED, a fixed message,
 * and Exception null.
 */
using System;
using Panther.Core;

namespace Panther.Core.Contexts.DeviceStates.Reasons
{
    public class UserActionReason : ReasonBase
    {
        public UserActionReason()
        {
            Code = (int) LoginServiceErrors.LSE_LOCALLY_TRIGGERED;
            Message = "You disconnected from your device";
            Exception = null;
        }
    }
}
