using System.Threading.Tasks;

namespace Panther.Core.Devices.Controllers
{
    /// <summary>
    /// Interface for a class that controls the product ethernet settings.
    /// </summary>
    public interface IEthernetController : IController, IPushable, IPullableSettings, IPullable
    {
        /// <summary>
        /// Restarts the network interface, so the connection may drop.
        /// </summary>
        Task RestartEthernet();
    }
}
