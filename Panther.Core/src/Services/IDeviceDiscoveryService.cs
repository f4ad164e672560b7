/*
 * Exposes the discovery manager and configures one discovered device asynchronously.
 */
using Panther.Core.DeviceDiscovery;
using System.Threading.Tasks;

namespace Panther.Core.Services
{
    public interface IDeviceDiscoveryService
    {
        DeviceDiscoveryManager DeviceManager { get; }
        Task ConfigureDevice(DeviceInfo devInfo);
    }
}
