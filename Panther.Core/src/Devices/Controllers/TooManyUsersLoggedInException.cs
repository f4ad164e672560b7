using System;

namespace Panther.Core.Devices.Controllers
{
    /// <summary>
    /// Raised when the unit refuses a login: Too many users are logged in to the device.
    /// </summary>
    public class TooManyUsersLoggedInException : Exception
    {
        public TooManyUsersLoggedInException() : base("Too many users are logged in to the device.")
        {
        }
    }
}
