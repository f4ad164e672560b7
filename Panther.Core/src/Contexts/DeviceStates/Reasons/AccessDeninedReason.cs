/*
 * Access-denied login reason: code LSE_ACCESS_DENIED and a fixed message, keeping the exception
 * passed in.
 */
using System;
using Panther.Core;
using Panther.Core.Configurations;

namespace Panther.Core.Contexts.DeviceStates.Reasons
{
    public class AccessDeninedReason : ReasonBase
    {
        public AccessDeninedReason(Exception e)
        {
            Code = (int)LoginServiceErrors.LSE_ACCESS_DENIED;
            Message = "Connection to host as been denined";
            Exception = e;
        }
    }
}
