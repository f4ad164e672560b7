/*
 * Wraps the shared DeviceDiscoveryManager.Instance and exposes that one object both as the
 * concrete type and as the core IDeviceDiscoveryManager.
 */
using Panther.Core.Services;
using Panther.WPF.DeviceDiscovery;

namespace Panther.WPF.Services
{
    public class DeviceDiscoveryService : IDeviceDiscoveryService
    {
        public DeviceDiscoveryService()
        {
            DeviceManager = DeviceDiscoveryManager.Instance;
        }

        public DeviceDiscoveryManager DeviceManager { get; private set; }

        public Core.DeviceDiscovery.IDeviceDiscoveryManager Manager { get { return DeviceManager; } }
    }
}
