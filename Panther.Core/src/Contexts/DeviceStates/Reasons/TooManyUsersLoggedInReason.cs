using System;
using Panther.Core;

namespace Panther.Core.Contexts.DeviceStates.Reasons
{
    /// <summary>
    /// Reason for a login refused because too many users are logged in. It keeps the causing
    /// exception.
    /// </summary>
    public class TooManyUsersLoggedInReason : ReasonBase
    {
        public TooManyUsersLoggedInReason(Exception e)
        {
            Code = (int)LoginServiceErrors.LSE_TOO_MANY_USERS;
            Message = "Too many users logged in";
            Exception = e;
        }
    }
}
