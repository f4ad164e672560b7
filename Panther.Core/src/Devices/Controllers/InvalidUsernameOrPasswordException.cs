using System;

namespace Panther.Core.Devices.Controllers
{
    /// <summary>
    /// Raised when the unit refuses a login: The username or password is not valid.
    /// </summary>
    public class InvalidUsernameOrPasswordException : Exception
    {
        public InvalidUsernameOrPasswordException() : base("The username or password is not valid.")
        {
        }
    }
}
