/*
 * Base for disconnect and login-failure reasons: a LoginServiceErrors code, a message, and an
 * optional exception. ToString gives the concrete type name.
 */
using System;
using Panther.Core;

namespace Panther.Core.Contexts.DeviceStates.Reasons
{
    public class ReasonBase : IReason
    {
        public int Code { get; protected set; }
        public string Message { get; set; }
        public Exception Exception { get; protected set; }

        public override string ToString()
        {
            return GetType().Name;
        }
    }
}
