using System.Threading.Tasks;

namespace Panther.Core.Devices.Controllers
{
    /// <summary>
    /// Interface for a class that controls product authentication.
    /// </summary>
    public interface IAuthenticationController : IController
    {
        #region properties

        /// <summary>
        /// Name of the user currently logged in to the device.
        /// </summary>
        string LoggedInUser { get; set; }

        #endregion properties

        #region methods

        /// <summary>
        /// Logs in to the device with the given credentials.
        /// </summary>
        Task LoginAsync(string username, string password);
        Task LogoutAsync();

        #endregion methods
    }
}
