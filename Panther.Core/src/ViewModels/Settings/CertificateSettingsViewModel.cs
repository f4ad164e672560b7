/*
 * Edits the configuration's user certificate settings through a working copy,
 * CopyUserCertificateSettings, supplied by Create. The current certificate's details are shown
 * read-only, straight from the configuration. Saving copies the working copy into the
 * configuration, applies certificate settings on the device, offers a reboot and then accepts the
 * copy's changes; cancelling copies the configuration back over the copy. Other commands pick a
 * PKCS 12 file, install it through a dialog view model and remove the installed user certificate,
 * refreshing the copy from the device afterwards. Create must run before anything that reads the
 * copy.
 */
using System;
using System.Threading.Tasks;
using MvvmCross;
using Panther.Core.Model;
using Panther.Core.Providers;
using Panther.Core.Resources;
using Panther.Core.Services;
using Panther.Core.Stores.IO;
using Panther.Core.ViewModels.Dialogs;

namespace Panther.Core.ViewModels.Settings
{
    public class CertificateSettingsViewModel : BaseSettingsPageViewModel
    {
        #region Fields

        private bool? _saveCertificateSettingsSucceed;
        private string _pkcs12FilePath;
        public string _errorMessage;
        
        #endregion

        #region Settings

        /// <summary>
        /// The given object becomes the working copy itself, not a clone, and AcceptChanges resets
        /// its tracking so HasChanges starts false.
        /// </summary>
        public void Create(UserCertificateSettings item)
        {
            CopyUserCertificateSettings = item;
            CopyUserCertificateSettings.AcceptChanges();
        }
        
        public override bool ShowSaveButton => true;

        /// <summary>
        /// Delegates to the copy's own change tracking; it throws if Create has not been called.
        /// </summary>
        public override bool HasChanges => CopyUserCertificateSettings.HasChanges();

        public override async Task OnSaveSettings()
        {
            if (HasChanges)
            {
                try
                {
                    // Null marks a save in progress.
                    SaveCertificateSettingsSucceed = null;

                    // Runs before the device call, so the configuration holds the edited values
                    // when certificate settings are applied.
                    UpdateSettingsValues(CopyUserCertificateSettings, ConfigurationService.Configuration.CertificateSettings.UserCertificateSettings);
                    
                    await DeviceManagerService.DeviceContext.State.ApplyCertificateSettingsAsync();
                    SaveCertificateSettingsSucceed = true;
                    // Success is recorded before the reboot prompt, so a failure while rebooting
                    // turns it to false in the catch.
                    await AskToRebootDevice("Your device must be rebooted to apply the new Certificate settings.\n\nThis will disconnect you from your device and return to the Home page.\n\nDo you want to reboot the device now?");

                    // Changes are accepted only after the whole sequence succeeds; on failure the
                    // copy keeps its changes and HasChanges stays true.
                    CopyUserCertificateSettings.AcceptChanges();
                }
                catch
                {
                    SaveCertificateSettingsSucceed = false;
                }
                finally
                {
                    UsageReporting.ReportUsage("Settings_ApplyCertificateSettings_Finished", SaveCertificateSettingsSucceed?.ToString());
                }
            }
        }

        public override void OnCancelSettings()
        {
            if (HasChanges)
            {
                // Reverts by copying configuration values over the copy; nothing is copied when
                // there are no changes.
                UpdateSettingsValues(ConfigurationService.Configuration.CertificateSettings.UserCertificateSettings, CopyUserCertificateSettings);
            }
        }

        public bool? SaveCertificateSettingsSucceed
        {
            get { return _saveCertificateSettingsSucceed; }
            set
            {
                _saveCertificateSettingsSucceed = value;
                RaisePropertyChanged(nameof(SaveCertificateSettingsSucceed));
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Only Create assigns this.
        /// </summary>
        public UserCertificateSettings CopyUserCertificateSettings { get; private set; }

        public string CurrentCertificateName
        {
            get { return ConfigurationService.Configuration.CertificateSettings.CurrentCertificateSettings.Name; }
        }

        public string CurrentCertificateStartDate
        {
            get { return ConfigurationService.Configuration.CertificateSettings.CurrentCertificateSettings.StartDate; }
        }

        public string CurrentCertificateExpiryDate
        {
            get { return ConfigurationService.Configuration.CertificateSettings.CurrentCertificateSettings.ExpiryDate; }
        }

        public bool UserCertificateEnabled
        {
            // On maps to true and any other value to false.
            get { return CopyUserCertificateSettings.Enabled == UserCertificate_Enabled.On; }
            set
            {
                CopyUserCertificateSettings.Enabled = value ? UserCertificate_Enabled.On : UserCertificate_Enabled.Off;
                RaisePropertyChanged(nameof(UserCertificateEnabled));
            }
        }

        public string UserCertificateName
        {
            get { return CopyUserCertificateSettings.Name; }
        }

        public string UserCertificateStartDate
        {
            get { return CopyUserCertificateSettings.StartDate; }
        }
        
        public string UserCertificateExpiryDate
        {
            get { return CopyUserCertificateSettings.ExpiryDate; }
        }

        public string Pkcs12FilePath
        {
            get { return _pkcs12FilePath; }
            set
            {
                _pkcs12FilePath = value;
                RaisePropertyChanged(nameof(Pkcs12FilePath));
                // The install command's availability depends on the path, so its flag is re-raised
                // as well.
                RaisePropertyChanged(nameof(CanExecuteInstallUserCertificate));
            }
        }

        /// <summary>
        /// Start as empty strings, so they are non-null when passed to the install dialog.
        /// </summary>
        public string Pkcs12Password { get; set; } = String.Empty;

        public string PrivateKeyPassword { get; set; } = String.Empty;

        public string ErrorMessage
        {
            get { return _errorMessage; }
            set
            {
                _errorMessage = value;
                RaisePropertyChanged(nameof(ErrorMessage));
            }
        }

        #endregion

        #region SelectFile Support

        public bool CanOpenPkcs12File => DeviceManagerService.DeviceContext.State.CanApplyCertificateSettings;

        [WCCommand("OpenPkcs12File", "CanOpenPkcs12File")]
        public void OpenPkcs12File()
        {
            UsageReporting.ReportUsage("Settings_OpenPkcs12File", "");
            // Any exception from the file dialog is caught, leaving Pkcs12FilePath unchanged.
            try
            {
                var filename = "";
                // The filename is read only when the call returns true.
                if (InteractionService.TrySelectSingleFileLoad(ref filename, "", "Select PKCS 12 file to load.", "PKCS 12 file (*.p12;*.pfx;*.dat)|*.p12;*.pfx;*.dat"))
                {
                    Pkcs12FilePath = filename;
                    UsageReporting.ReportUsage("Settings_OpenPkcs12File_Opened", filename);
                }
            }
            catch
            {
            }
        }

        #endregion

        #region RemoveUserCertificate Support

        public bool CanRemoveUserCertificate => DeviceManagerService.DeviceContext.State.CanApplyCertificateSettings;

        [WCCommand("RemoveUserCertificate", "CanRemoveUserCertificate")]
        public async Task RemoveUserCertificate()
        {
            UsageReporting.ReportUsage("Settings_Certificates_RemoveUserCertificate", "");
            var settings = new DialogSettings
            {
                AffirmativeButtonText = "Yes, remove user certificate"
            };
            var message = LocalStrings.Settings_Certificates_RemoveUserCertificate_Message;
            // When the certificate is enabled, the warning is put before the normal message, with
            // a blank line between them.
            if (UserCertificateEnabled)
                message = LocalStrings.Settings_Certificates_RemoveUserCertificate_WarningMessage + "\n\n" + LocalStrings.Settings_Certificates_RemoveUserCertificate_Message;

            var option = await InteractionService.ShowContentDialogAsync(LocalStrings.Settings_Certificates_RemoveUserCertificate_Title, message, MessageDialogOptions.DestructiveAffirmativeAndNegative, settings);

            // Only Affirmative removes; any other result is reported as a cancel.
            if (option == MessageDialogButtons.Affirmative)
            {
                UsageReporting.ReportUsage("Settings_Certificates_RemoveUserCertificate_Remove", "");
                await DeviceManagerService.DeviceContext.State.RemoveUserCertificateAsync();
                // Details are pulled from the device first. Then Name, StartDate and ExpiryDate
                // are reset on the copy and Enabled is set Off, so these fields show no user
                // certificate whatever was pulled.
                await UpdateUserCertificateDetailsAsync();
                CopyUserCertificateSettings.RevertToDefaults("Name", false);
                CopyUserCertificateSettings.RevertToDefaults("StartDate", false);
                CopyUserCertificateSettings.RevertToDefaults("ExpiryDate", false);
                CopyUserCertificateSettings.Enabled = UserCertificate_Enabled.Off;
                RaisePropertyChanged(nameof(UserCertificateEnabled));
            }
            else
            {
                UsageReporting.ReportUsage("Settings_Certificates_RemoveUserCertificate_Cancel", "");
            }
        }

        #endregion

        #region InstallUserCertificate Support

        [WCCommand("InstallUserCertificate", "CanExecuteInstallUserCertificate")]
        public async Task InstallUserCertificate()
        {
            try
            {
                // Cleared first so an earlier error does not remain after a successful install.
                ErrorMessage = "";

                // The dialog's view model gets the path and both passwords; details are refreshed
                // only when the dialog returns FirstAuxiliary.
                if (await InteractionService.ShowContentDialogAsync(ObjectCreator.CreateAndStart<InstallUserCertificateDialogViewModel>(
                    new { Pkcs12FilePath = Pkcs12FilePath, Pkcs12Password = Pkcs12Password, KeyPassword = PrivateKeyPassword })) == MessageDialogButtons.FirstAuxiliary)
                {
                    await UpdateUserCertificateDetailsAsync();
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from the refresh, sets ErrorMessage and shows a
                // dismiss-only dialog containing the exception text.
                ErrorMessage = "PKCS 12 error (" + ex.Message + ")";
                var settings = new DialogSettings
                {
                    AffirmativeButtonText = "Dismiss"
                };
                await InteractionService.ShowContentDialogAsync(Resources.LocalStrings.Settings_Certificates_Error_Pkcs12Error, Resources.LocalStrings.Settings_Certificates_Error_Pkcs12Open + " " + ex.Message, MessageDialogOptions.Affirmative, settings);
                // Re-raises every property so bound fields pick up ErrorMessage and any other
                // state changed before the exception.
                RaiseAllPropertiesChanged();
            }
        }

        private async Task UpdateUserCertificateDetailsAsync()
        {
            await DeviceManagerService.DeviceContext.State.PullUserCertificateAsync();
            // Copies every serialisable property from the pulled configuration into the copy. It
            // then accepts only Name, StartDate and ExpiryDate, so those device-reported fields
            // are not counted as edits, while the tracking of the other copied fields is left as
            // it was.
            UpdateSettingsValues(ConfigurationService.Configuration.CertificateSettings.UserCertificateSettings, CopyUserCertificateSettings);
            CopyUserCertificateSettings.AcceptChange("Name");
            CopyUserCertificateSettings.AcceptChange("StartDate");
            CopyUserCertificateSettings.AcceptChange("ExpiryDate");
            RaiseAllPropertiesChanged();
        }

        public bool CanExecuteInstallUserCertificate
        {
            // Resolves IFileStore from the MvvmCross container on each read and checks that the
            // current path exists.
            get { return Mvx.IoCProvider.Resolve<IFileStore>().FileExists(Pkcs12FilePath); }
        }
        #endregion
    }
}
