/*
 * Signals a failed restore from the SD card, matching the backup exception with its own default
 * message.
 */
using System;

namespace Panther.Core.Devices.Controllers
{
    public class RestoreFromSDCardFailedException : Exception
    {
        /// <summary>
        /// Chained so a bare throw still carries a readable message.
        /// </summary>
        public RestoreFromSDCardFailedException() : this("Restore From SD Card failed")
        {
        }

        public RestoreFromSDCardFailedException(string message) : base(message)
        {
        }

        public RestoreFromSDCardFailedException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
