/*
 * Wraps the unit's System node, pulled and pushed at order 100, and the commands run on it. Simple
 * commands go through SendCommandAsync and single values through ReadSystemValueAsync; both pass
 * the reply to ThrowOnErrorsOrFaulted. Update, SD card and clear-settings commands instead throw
 * their own exception types. Snapshot download and upload go over the connection directly.
 * Download keeps its lines in SnapshotLines until ReleaseSnapshotDownloadAsync empties them.
 * Upload drains the device's SnapshotUploadMap.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Panther.Core.Devices.Scoping;
using Panther.Core.Messaging.Messages;
using Panther.Core.Model;

namespace Panther.Core.Devices.Controllers
{
    /// <summary>
    /// The unit itself: its System node (identity, versions, standby), batches, saving and
    /// restoring its settings, and snapshot transfers on connections that have them.
    /// </summary>
    public class SystemController : PushPullController, ISystemController
    {
        /// <summary>
        /// The order 100 places this controller among the others, for example the canvas
        /// controller's 790.
        /// </summary>
        public override int PullOrder => 100;

        public override int PushOrder => 100;

        protected override async Task OnPullAsync()
        {
            var settings = Device.Configuration.SystemSettings;
            // The settings node is read by its FullName and rebuilt from the reply.
            var message = await MessageProcessor.SendAsync(new ReadMessage { CommandText = settings.FullName }, true);
            settings.Deserialise(Device.MakeXElement("System", message), Device, Device.Configuration);
            // Accepting right after the read makes the values just read count as unchanged.
            settings.AcceptChanges();
        }

        protected override Task OnPushAsync()
        {
            return Device.PutObject(Device.Configuration.SystemSettings, true, true);
        }

        #region Batches

        public Task StartBatchAsync(bool bypassRules = true)
        {
            // The flag goes as a numeric argument: bypassRules true sends StartBatch(1).
            return SendCommandAsync($"StartBatch({(bypassRules ? 1 : 0)})");
        }

        public Task EndBatchAsync()
        {
            return SendCommandAsync("EndBatch()");
        }

        #endregion

        #region Versions

        public async Task<Version> GetAPIVersion()
        {
            // Version.Parse throws if the reply value is not a version, and int.Parse below throws
            // if it is not a number.
            return Version.Parse(await ReadSystemValueAsync(nameof(SystemSettings.APIVersion)));
        }

        public async Task<int> GetBackplaneVersion()
        {
            return int.Parse(await ReadSystemValueAsync("BackplaneVersion"));
        }

        #endregion

        #region Saving and restoring

        public Task SaveSystemSettings()
        {
            return SendCommandAsync("System.SaveSystemSettings()");
        }

        public Task SaveLiveConfig()
        {
            return SendCommandAsync("System.SaveLiveConfig()");
        }

        public Task SaveAllSettings()
        {
            return SendCommandAsync("System.SaveAllSettings()");
        }

        public async Task SoftwareUpdateAsync(bool performBackup, bool performRestore)
        {
            // Each flag becomes 1 or 0; with performBackup true and performRestore false the
            // command is System.SoftwareUpdate(1,0).
            var message = await MessageProcessor.SendAsync(new CommandMessage { CommandText = $"System.SoftwareUpdate({(performBackup ? 1 : 0)},{(performRestore ? 1 : 0)})" }, true);
            // The description of the first error becomes the exception message, or fixed text when
            // the reply has no errors.
            if (message.HasErrors || message.ResponseCode == ResponseCode.Faulted)
            {
                throw new SoftwareUpdateFailedException(message.Errors.FirstOrDefault()?.Description ?? "Software update failed");
            }
        }

        public async Task BackupToSDCardAsync()
        {
            var message = await MessageProcessor.SendAsync(new CommandMessage { CommandText = "System.BackupToSDCard()" }, true);
            if (message.HasErrors || message.ResponseCode == ResponseCode.Faulted)
            {
                throw new BackupToSDCardFailedException(message.Errors.FirstOrDefault()?.Description ?? "Backup To SD Card failed");
            }
        }

        public async Task RestoreFromSDCardAsync()
        {
            var message = await MessageProcessor.SendAsync(new CommandMessage { CommandText = "System.RestoreFromSDCard()" }, true);
            if (message.HasErrors || message.ResponseCode == ResponseCode.Faulted)
            {
                throw new RestoreFromSDCardFailedException(message.Errors.FirstOrDefault()?.Description ?? "Restore From SD Card failed");
            }
        }

        public Task RestoreAllAsync()
        {
            return SendCommandAsync("System.RestoreAll()");
        }

        public async Task ClearSettingsAsync()
        {
            var message = await MessageProcessor.SendAsync(new CommandMessage { CommandText = "System.ClearSettings()" }, true);
            if (message.HasErrors || message.ResponseCode == ResponseCode.Faulted)
            {
                throw new FactoryResetFailedException(message.Errors.FirstOrDefault()?.Description ?? "Factory reset failed");
            }
        }

        public Task RestartUnit()
        {
            return SendCommandAsync("System.Restart()");
        }

        #endregion

        #region Standby

        public Task EnterStandbyAsync()
        {
            return SetStandbyModeAsync(StandbyMode.On);
        }

        public Task ExitStandbyAsync()
        {
            return SetStandbyModeAsync(StandbyMode.Off);
        }

        /// <summary>
        /// The configuration then shows the mode the unit took (not sent back to it), so the menu's toggle knows it.
        /// </summary>
        private async Task SetStandbyModeAsync(StandbyMode mode)
        {
            // The command is sent first. If SendCommandAsync throws, the configuration is left
            // unchanged.
            await SendCommandAsync($"System.StandbyMode = {mode}");
            using (new SuspendImmediateMode(Device))
            {
                // With no configuration or settings loaded, nothing is set.
                Device.Configuration?.SystemSettings?.SetPropertyFromString(nameof(SystemSettings.StandbyMode), mode.ToString(), true);
            }
        }

        public async Task<StandbyMode> GetStandbyMode()
        {
            // Parsing ignores case, so "on" and "On" both give On; any other text throws.
            return Enum.Parse<StandbyMode>(await ReadSystemValueAsync(nameof(SystemSettings.StandbyMode)), true);
        }

        #endregion

        #region Snapshots

        /// <summary>
        /// Snapshot uploads are used only on connections that report snapshot versions (TCP and
        /// serial report none).
        /// </summary>
        public async Task SnapshotCheckVersionSupported()
        {
            var versions = await Device.Connection.SnapshotGetVersions();
            // A null result and an empty array both leave snapshot upload unsupported.
            Device.SupportsSnapshotUpload = versions is { Length: > 0 };
        }

        /// <summary>
        /// The unit's snapshot: its configuration as command lines, kept in SnapshotLines until
        /// released.
        /// </summary>
        public async Task SnapshotDownloadAsync()
        {
            var reader = await Device.Connection.SnapshotDownload();
            if (reader == null)
            {
                // Without a reader, SnapshotLines keeps its previous content.
                return;
            }

            var text = new StringBuilder();
            await foreach (var chunk in reader.ReadAllAsync())
            {
                text.Append(Encoding.UTF8.GetString(chunk));
            }

            // Lines are split on CRLF and empty entries dropped: "a\r\n\r\nb\r\n" gives ["a",
            // "b"].
            SnapshotLines = text.ToString().Split("\r\n", StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// It starts as an empty array, so readers never see null before a download.
        /// </summary>
        public string[] SnapshotLines { get; private set; } = [];

        public Task ReleaseSnapshotDownloadAsync()
        {
            SnapshotLines = [];
            return Task.CompletedTask;
        }

        /// <summary>
        /// Sends the commands gathered in SnapshotUploadMap in one transfer.
        /// </summary>
        public async Task SnapshotUploadAsync()
        {
            if (Device.SnapshotUploadMap.Count == 0)
            {
                // An empty map sends no transfer, not even the finish call.
                return;
            }

            var text = string.Join("\r\n", Device.SnapshotUploadMap.Values.Select(v => v.CommandText));
            // The map is cleared before the upload. If the upload throws, the gathered commands
            // are not kept for another try.
            Device.SnapshotUploadMap.Clear();

            await Device.Connection.SnapshotUpload(text);
            // The finish call is made only after the upload has completed.
            await Device.Connection.SnapshotUploadFinished();
        }

        #endregion

        private async Task SendCommandAsync(string commandText)
        {
            var message = await MessageProcessor.SendAsync(new CommandMessage { CommandText = commandText }, true);
            ThrowOnErrorsOrFaulted(message);
        }

        private async Task<string> ReadSystemValueAsync(string property)
        {
            // The property is read under "System." and its value taken by the bare name:
            // "StandbyMode" reads System.StandbyMode and returns that value.
            var message = await MessageProcessor.SendAsync(new ReadMessage { CommandText = "System." + property }, true);
            ThrowOnErrorsOrFaulted(message);
            return message.GetValue(property);
        }
    }
}
