/*
 * Holds the device context and either connects with host and credentials or logs in by host.
 */
using Panther.Core.Contexts;
using System.Threading.Tasks;

namespace Panther.Core.Services
{
    public interface IDeviceManagerService
    {
        DeviceContext DeviceContext { get; }
        /// <summary>
        /// Compatibility is checked unless checkCompatibility is false; isFirmwareUpdate defaults
        /// to false.
        /// </summary>
        Task ConnectAsync(string host, string username, string password, bool isSecureConnection, bool checkCompatibility = true, bool isFirmwareUpdate = false);
        /// <summary>
        /// LoginAsync defaults to a non-secure connection.
        /// </summary>
        Task LoginAsync(string host, bool isSecureConnection = false);
    }
}
