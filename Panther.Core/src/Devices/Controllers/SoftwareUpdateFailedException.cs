/*
 * Signals a failed software update, with optional detail message and inner cause.
 */
using System;

namespace Panther.Core.Devices.Controllers
{
    public class SoftwareUpdateFailedException : Exception
    {
        /// <summary>
        /// Parameterless use falls back to a fixed default message through the single-argument
        /// constructor.
        /// </summary>
        public SoftwareUpdateFailedException() : this("Software update failed")
        {
        }

        public SoftwareUpdateFailedException(string message) : base(message)
        {
        }

        public SoftwareUpdateFailedException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
