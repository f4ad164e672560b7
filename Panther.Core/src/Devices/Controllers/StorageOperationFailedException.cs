using System;

namespace Panther.Core.Devices.Controllers
{
    /// <summary>
    /// Raised when a media storage operation on a card is refused or fails.
    /// </summary>
    public class StorageOperationFailedException : Exception
    {
        public StorageOperationFailedException(string message) : base(message)
        {
        }
    }
}
