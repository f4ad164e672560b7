/*
 * Reason for a connection refused by the host: code LSE_CONNECTIONREFUSED, a fixed message and the
 * exception.
 */
using System;
using Panther.Core;

namespace Panther.Core.Contexts.DeviceStates.Reasons
{
    public class ConnectionRefusedReason : ReasonBase
    {
        public ConnectionRefusedReason(Exception e)
        {
            Code = (int)LoginServiceErrors.LSE_CONNECTIONREFUSED;
            Message = "Connection refused by host";
            Exception = e;
        }

    }
}
