/*
 * Reason for a host name that can't be resolved: code LSE_UNKNOWNHOST, a fixed message and the
 * exception.
 */
using System;
using Panther.Core;

namespace Panther.Core.Contexts.DeviceStates.Reasons
{
    public class UnknownHostReason : ReasonBase
    {
        public UnknownHostReason(Exception e)
        {
            Code = (int) LoginServiceErrors.LSE_UNKNOWNHOST;
            Message = "Host name can't be found";
            Exception = e;
        }
    }
}
