using System.Threading.Tasks;

namespace Panther.Core.Devices.Controllers
{
    /// <summary>
    /// Interface for the class that allows the console to send commands.
    /// </summary>
    public interface IConsoleController : IController
    {
        #region methods

        /// <summary>
        /// Sends a raw console command text to the device.
        /// </summary>
        Task SendCommand(string command);

        #endregion methods
    }
}
