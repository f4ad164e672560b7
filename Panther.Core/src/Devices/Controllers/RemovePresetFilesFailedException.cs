/*
 * Signals that removing preset files failed; the parameterless constructor relies on the base
 * Exception default message.
 */
using System;

namespace Panther.Core.Devices.Controllers
{
    public class RemovePresetFilesFailedException : Exception
    {
        public RemovePresetFilesFailedException()
        {
        }

        public RemovePresetFilesFailedException(string message) : base(message)
        {
        }

        public RemovePresetFilesFailedException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
