/*
 * Signals that a backup to the SD card did not succeed, with optional detail message and inner
 * cause.
 */
using System;

namespace Panther.Core.Devices.Controllers
{
    public class BackupToSDCardFailedException : Exception
    {
        /// <summary>
        /// Chains to the message constructor so callers without details still get a readable
        /// default text.
        /// </summary>
        public BackupToSDCardFailedException() : this("Backup To SD Card failed")
        {
        }

        public BackupToSDCardFailedException(string message) : base(message)
        {
        }

        public BackupToSDCardFailedException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
