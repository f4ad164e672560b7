using System;

namespace Panther.Core.Contexts.DeviceStates.Reasons
{
    /// <summary>
    /// Interface to define the reason for a device state change.
    /// </summary>
    public interface IReason
    {
        /// <summary>
        /// Code, message and the optional exception that caused the state change.
        /// </summary>
        int Code { get; }
        string Message { get; }
        Exception Exception { get; }
    }

}
