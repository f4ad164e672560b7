/*
 * Runs backup to and restore from internal storage on the connected device, each behind a
 * confirmation dialog that names the device's connection. After confirmation, a progress dialog is
 * shown around the device call. The tri-state BackupSucceed or RestoreSucceed goes null while
 * running, then true on completion or false if anything throws, and the outcome is reported to
 * usage reporting in a finally block. Restore also loads a blank configuration, hands it to the
 * device state and navigates to the home page. Command availability comes from capability flags on
 * the device state.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.ViewModels;
using Panther.Core.Providers;
using Panther.Core.Services;
using Panther.Core.ViewModels.Dialogs;

namespace Panther.Core.ViewModels.Settings
{
    public class BackupAndRestoreSettingsViewModel : BaseSettingsPageViewModel
    {
        #region Properties

        private bool? _backupSucceed;
        /// <summary>
        /// Null before any backup and while one is running, true after success, false after any
        /// exception.
        /// </summary>
        public bool? BackupSucceed
        {
            get { return _backupSucceed; }
            set
            {
                _backupSucceed = value;
                RaisePropertyChanged(nameof(BackupSucceed));
            }
        }

        private bool? _restoreSucceed;
        /// <summary>
        /// Same tri-state as BackupSucceed, for restore.
        /// </summary>
        public bool? RestoreSucceed
        {
            get { return _restoreSucceed; }
            set
            {
                _restoreSucceed = value;
                RaisePropertyChanged(nameof(RestoreSucceed));
            }
        }
        #endregion

        #region Backup Active Config Support

        [WCCommand("Backup", "CanExecuteBackup")]
        public async Task Backup()
        {
            UsageReporting.ReportUsage("Settings_BackupToSDCard", "");
            var settings = new DialogSettings
            {
                AffirmativeButtonText = "Yes, backup my device",
                NegativeButtonText = "No, thanks"
            };
            var option = await InteractionService.ShowContentDialogAsync("Backup to Internal Storage!", "You are about to replace the current backup on your device: " + DeviceManagerService.DeviceContext.Device.Connection.Name + "\n\nDo you want to continue with the Backup?", MessageDialogOptions.AffirmativeAndNegative, settings);

            // Only the Affirmative result proceeds; any other result returns without touching the
            // device.
            if (option == MessageDialogButtons.Affirmative)
            {
                try
                {
                    // The progress view model is disposed on leaving the using block, including
                    // when the backup throws.
                    using (var progress = ObjectCreator.CreateAndStart<ProgressDialogViewModel>())
                    {
                        progress.Title = "Backing up to the internal storage!";
                        progress.Message = "Please wait...\n\nDevice: " + DeviceManagerService.DeviceContext.Device.Connection.Name;
                        InteractionService.ShowProgressDialog(progress);
                        // Reset to null only after the progress dialog is shown, so an earlier
                        // result stays until this run starts.
                        BackupSucceed = null;
                        await DeviceManagerService.DeviceContext.State.BackupToSDCardAsync();
                        BackupSucceed = true;
                    }
                }
                catch
                {
                    // Every exception in the try, including one from showing the progress dialog,
                    // is caught and recorded as failure.
                    BackupSucceed = false;
                }
                finally
                {
                    // By this point BackupSucceed is true or false, since the try sets true and
                    // the catch sets false.
                    UsageReporting.ReportUsage("Settings_BackupToSDCard_Finished", BackupSucceed?.ToString());
                }
            }
        }

        /// <summary>
        /// Read synchronously from the device state; the Backup command is available only while it
        /// is true.
        /// </summary>
        public bool CanExecuteBackup => DeviceManagerService.DeviceContext.State.CanBackupToSDCardAsync;

        #endregion

        #region Restore Support
        
        [WCCommand("Restore", "CanExecuteRestore")]
        public async Task Restore()
        {
            UsageReporting.ReportUsage("Settings_RestoreFromSDCard", "");
            var settings = new DialogSettings
            {
                AffirmativeButtonText = "Yes, restore my device",
                NegativeButtonText = "No, thanks"
            };
            var option = await InteractionService.ShowContentDialogAsync("Restore from internal storage!", "You are about to replace the live configuration on your device: " + DeviceManagerService.DeviceContext.Device.Connection.Name + "\n\nThis will restart your device and return to the Home page.\n\nDo you want to continue with the restore?", MessageDialogOptions.AffirmativeAndNegative, settings);

            // As with backup, only Affirmative proceeds.
            if (option == MessageDialogButtons.Affirmative)
            {
                try
                {
                    using (var progress = ObjectCreator.CreateAndStart<ProgressDialogViewModel>())
                    {
                        progress.Title = "Restoring from the internal storage!";
                        progress.Message = "Please wait...\n\nDevice: " + DeviceManagerService.DeviceContext.Device.Connection.Name;
                        InteractionService.ShowProgressDialog(progress);
                        RestoreSucceed = null;
                        // Order: the device is restored first. Then a blank configuration is
                        // loaded into ConfigurationService and passed to LoadConfigurationAsync,
                        // the same sequence RebootDeviceAsync uses in the base class.
                        await DeviceManagerService.DeviceContext.State.RestoreFromSDCardAsync();
                        await ConfigurationService.LoadBlankAsync();
                        await DeviceManagerService.DeviceContext.State.LoadConfigurationAsync(ConfigurationService.Configuration);
                        // Success is set before navigation, so an exception during navigation
                        // still turns it to false in the catch.
                        RestoreSucceed = true;
                        await NavigationService.Navigate<HomePageViewModel>();
                    }
                }
                catch
                {
                    RestoreSucceed = false;
                }
                finally
                {
                    // Always true or false here, for the same reason as in Backup.
                    UsageReporting.ReportUsage("Settings_RestoreFromSDCard_Finished", RestoreSucceed?.ToString());
                }
            }
        }

        public bool CanExecuteRestore => DeviceManagerService.DeviceContext.State.CanRestoreFromSDCardAsync;

        #endregion
    }
}
