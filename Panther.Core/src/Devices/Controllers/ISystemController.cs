/*
 * System-wide product operations: batching, reading the API and backplane versions, saving
 * settings and software update. It also covers SD card backup and restore, restart, standby and
 * snapshot transfer, alongside the push and pull contracts.
 */
using Panther.Core.Model;
using System;
using System.Threading.Tasks;

namespace Panther.Core.Devices.Controllers
{
    /// <summary>
    /// Interface for a system controller.
    /// </summary>
    public interface ISystemController : IController, IPushable, IPullableSettings, IPullable
    {
        #region methods

        /// <summary>
        /// bypassRules defaults to true; EndBatchAsync is the matching call that ends the batch.
        /// </summary>
        Task StartBatchAsync(bool bypassRules = true);
        Task EndBatchAsync();

        /// <summary>
        /// The API version comes back as a System.Version, while the backplane version is a plain
        /// int.
        /// </summary>
        Task<Version> GetAPIVersion();
        Task<int> GetBackplaneVersion();

        Task SaveSystemSettings();
        Task SoftwareUpdateAsync(bool performBackup, bool performRestore);

        Task BackupToSDCardAsync();
        Task RestoreFromSDCardAsync();
        Task RestoreAllAsync();
        Task ClearSettingsAsync();
        Task RestartUnit();
        Task SaveLiveConfig();
        Task SaveAllSettings();
        Task EnterStandbyAsync();
        Task ExitStandbyAsync();
        Task<StandbyMode> GetStandbyMode();
        Task SnapshotCheckVersionSupported();
        Task SnapshotDownloadAsync();
        Task ReleaseSnapshotDownloadAsync();
        Task SnapshotUploadAsync();

        #endregion methods
    }
}
