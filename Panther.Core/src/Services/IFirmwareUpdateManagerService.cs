using System;
using System.Threading;
using System.Threading.Tasks;

using Panther.Core.Model;

namespace Panther.Core.Services
{
    /// <summary>
    /// Contract for pushing firmware to a device, with transfer progress and update progress
    /// reported through separate channels and cancellation through the token.
    /// </summary>
    public interface IFirmwareUpdateManagerService
    {
        /// <summary>
        /// Updates a target ControlCard
        /// </summary>
        /// <param name="host">IP address or hostname of target ControlCard.</param>
        /// <param name="username">Username to use for logging into target target ControlCard.</param>
        /// <param name="password">Password to use for logging into target target ControlCard.</param>
        /// <param name="filePath">Path to firmware file.</param>
        Task UpdateDevice(string host, string username, string password, string filePath, bool shouldBackup, bool shouldRestore, Progress<FluentFTP.FtpProgress> ftpProgress, IProgress<FirmwareUpdateProgress> updateProgress, CancellationToken ct = default);

        /// <summary>
        /// Lets callers check whether an update is already running before they start another one.
        /// </summary>
        bool IsInProgress { get; }
    }
}
