using Panther.Core.Model;
using System.Threading.Tasks;

namespace Panther.Core.Devices.Controllers
{
    /// <summary>
    /// Interface for a class that identifies a product and their card modules.
    /// </summary>
    public interface IIdentifyProductController : IController
    {
        /// <summary>
        /// Reads the model number from the device.
        /// </summary>
        Task<string> GetModelNumber();
        Task<SystemInfo> GetSystemInfoAsync();
    }

}
