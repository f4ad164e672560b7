using System.Threading.Tasks;

namespace Panther.Core.Devices.Controllers
{
    /// <summary>
    /// Interface for a class that checks the product for messages.
    /// </summary>
    public interface ICheckMessagesController : IController
    {
        #region methods

        /// <summary>
        /// Asks the product for any pending messages.
        /// </summary>
        Task CheckMessagesAsync();

        #endregion methods
    }
}
