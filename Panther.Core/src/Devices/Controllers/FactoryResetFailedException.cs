/*
 * Reports a failed factory reset; IPStreamsController.ClearSavedAsync also throws it, carrying the
 * first error description from the unit's reply.
 */
using System;

namespace Panther.Core.Devices.Controllers
{
    public class FactoryResetFailedException : Exception
    {
        /// <summary>
        /// Leaves the message to the base Exception default rather than supplying its own text.
        /// </summary>
        public FactoryResetFailedException()
        {
        }

        public FactoryResetFailedException(string message) : base(message)
        {
        }

        public FactoryResetFailedException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
