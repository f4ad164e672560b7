/*
 * Reason for a refused connection at the client limit: code LSE_CONNECTIONLIMITREACHED, a fixed
 * message and the exception.
 */
using System;
using Panther.Core;

namespace Panther.Core.Contexts.DeviceStates.Reasons
{
    public class ConnectionLimitReachedReason : ReasonBase
    {
        public ConnectionLimitReachedReason(Exception e)
        {
            Code = (int)LoginServiceErrors.LSE_CONNECTIONLIMITREACHED;
            Message = "Client connection limit reached";
            Exception = e;
        }

    }
}
