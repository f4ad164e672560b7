/*
 * Sends login and logout commands through the device's message processor and mirrors the result in
 * LoggedInUser, whose setter also writes the name to the device and raises a change notification.
 * Login turns known error codes on the reply into typed exceptions. Before throwing, it clears the
 * user so that a failed attempt leaves an empty name rather than the previous one.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Panther.Core.Messaging.Errors;
using Panther.Core.Messaging.Messages;

namespace Panther.Core.Devices.Controllers
{
    public class AuthenticationController : ControllerBase, IAuthenticationController
    {
        private string _loggedInUser;
        public string LoggedInUser
        {
            get => _loggedInUser;
            set
            {
                // The chained assignment gives the backing field and Device.LoggedInUser the same
                // value, so Device must already be set through Registered before this setter runs.
                Device.LoggedInUser = _loggedInUser = value;
                RaisePropertyChanged(nameof(LoggedInUser));
            }
        }

        public async Task LoginAsync(string username, string password)
        {
            IMessage response = await MessageProcessor.SendAsync(new LoginMessage { Username = username, Password = password }, true);
            // A bad credential and a missing-parameter reply are both reported as
            // InvalidUsernameOrPasswordException.
            if (response.Errors.Any(e => e.Code == ErrorInvalidUsernameOrPassword.CodeID) ||
                response.Errors.Any(e => e.Code == ErrorMoreParametersExpected.CodeID))
            {
                LoggedInUser = string.Empty;
                throw new InvalidUsernameOrPasswordException();
            }
            if (response.Errors.Any(e => e.Code == ErrorTooManyUsersLoggedIn.CodeID))
            {
                LoggedInUser = string.Empty;
                throw new TooManyUsersLoggedInException();
            }
            // Any other error reaches this point and surfaces the first error's description as a
            // plain Exception.
            if (response.Errors.Any())
            {
                LoggedInUser = string.Empty;
                throw new Exception(response.Errors.First().Description);
            }
            
            LoggedInUser = username;
        }

        public async Task LogoutAsync()
        {
            await MessageProcessor.SendAsync(new LogoutMessage(), true);
            Device.LoggedInUser = LoggedInUser = string.Empty;
        }
    }
}
