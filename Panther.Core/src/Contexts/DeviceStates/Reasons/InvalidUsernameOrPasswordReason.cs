/*
 * Login failure reason: code LSE_INVALID_USERNAME_OR_PASSWORD and the exception; it sets no
 * Message.
 */
using System;
using Panther.Core;

namespace Panther.Core.Contexts.DeviceStates.Reasons
{
    public class InvalidUsernameOrPasswordReason : ReasonBase
    {
        public InvalidUsernameOrPasswordReason(Exception e)
        {
            Code = (int) LoginServiceErrors.LSE_INVALID_USERNAME_OR_PASSWORD;
            Exception = e;
        }
    }
}
