/*
 * Reason for an unreachable host: code LSE_HOSTUNREACHABLE, a fixed message and the exception.
 */
using System;
using Panther.Core;

namespace Panther.Core.Contexts.DeviceStates.Reasons
{
    public class HostUnreachableReason : ReasonBase
    {
        public HostUnreachableReason(Exception e)
        {
            Code = (int) LoginServiceErrors.LSE_HOSTUNREACHABLE;
            Message = "Host is unreachable";
            Exception = e;
        }
    }
}
