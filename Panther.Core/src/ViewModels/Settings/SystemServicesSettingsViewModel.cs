/*
 * Wraps an SNMP settings child view model that Create must build before navigation or HasChanges
 * are used, since both dereference it directly. Property changes from the child are re-raised here
 * together with CanExecuteSave. Saving copies the child's SNMP values into the configuration,
 * pushes and saves system settings on the device, records success and offers a reboot. Cancelling
 * copies the configuration values back, and disposal unhooks and disposes the child.
 */
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Panther.Core.Devices.Controllers;
using Panther.Core.Model;
using Panther.Core.Providers;

namespace Panther.Core.ViewModels.Settings
{
    public class SystemServicesSettingsViewModel : BaseSettingsPageViewModel
    {
        /// <summary>
        /// Tri-state save result: null before any save or while one is in progress, true once push
        /// and save have succeeded, false on failure.
        /// </summary>
        private bool? _saveSettingsSucceed;


        public void Create(SystemServicesSettings item)
        {
            // The child is built around the configuration's SNMPSettings; save and cancel copy
            // values between the child's SNMPSettings and the configuration's.
            SNMPSettingsViewModel = ObjectCreator.CreateAndStart<SNMPSettingsViewModel>(
                initObject: new { item = item.SNMPSettings });
                SNMPSettingsViewModel.PropertyChanged += SNMPSettingsViewModel_PropertyChanged;
        }

        public bool? SaveSettingsSucceed
        {
            get { return _saveSettingsSucceed; }
            set
            {
                _saveSettingsSucceed = value;
                RaisePropertyChanged(nameof(SaveSettingsSucceed));
            }
        }


        public override bool ShowSaveButton => true;



        /// <summary>
        /// Needs Create to have run; unlike HasErrors it has no null check.
        /// </summary>
        public override bool HasChanges => SNMPSettingsViewModel.HasChanges();

        protected override void OnNavigatingTo()
        {
            base.OnNavigatingTo();
            SNMPSettingsViewModel.NavigatingTo();
        }

        protected override System.Threading.Tasks.Task OnCanNavigateFromAsync()
        {
            return base.OnCanNavigateFromAsync();
        }

        protected override void OnNavigatingFrom()
        {
            base.OnNavigatingFrom();
        }

        private void SNMPSettingsViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The child's property names are forwarded unchanged so bindings on this page refresh
            // for them, and save availability is rechecked on every change.
            this.RaisePropertyChanged(e.PropertyName);
            RaisePropertyChanged(nameof(CanExecuteSave));
        }

        public SNMPSettingsViewModel SNMPSettingsViewModel { get; private set; }


        public override async Task OnSaveSettings()
        {
            if (HasChanges)
            {
                // Reset so the general catch can tell whether the failure happened before success
                // was recorded.
                SaveSettingsSucceed = null;

                try
                {
                    // Values go into the configuration before PushSettingsAsync and
                    // SaveSystemSettingsAsync run.
                    UpdateSettingsValues(SNMPSettingsViewModel.SNMPSettings, ConfigurationService.Configuration.SystemServicesSettings.SNMPSettings);

                    await DeviceManagerService.DeviceContext.State.PushSettingsAsync();


                    await DeviceManagerService.DeviceContext.State.SaveSystemSettingsAsync();

                    // Set before the reboot prompt, so a later exception leaves it true; the
                    // general catch only overwrites null.
                    SaveSettingsSucceed = true;

                    await AskToRebootDevice($"Your device must be rebooted to apply the SNMP settings changes.\n\n" +
                        $"This will disconnect you from your device and return to the Home page.\n\nDo you want to reboot the device now?");

                    // Runs last, so if anything earlier throws the child keeps reporting changes.
                    SNMPSettingsViewModel.SNMPSettings.AcceptChanges();
                }
                catch (SNMPSettingsFailedException snmpSettings)
                {
                    // Only error code -158 marks the save as failed; any other SNMP failure leaves
                    // SaveSettingsSucceed as it was.
                    if (snmpSettings.Errors.Any(e => e.Code == -158))
                    {
                        SaveSettingsSucceed = false;
                    }
                }
                catch
                {
                    if (SaveSettingsSucceed == null)
                    {
                        SaveSettingsSucceed = false;
                    }
                }
                finally
                {
                    // Runs however the save ended, reporting the final SaveSettingsSucceed value.
                    UsageReporting.ReportUsage("Settings_ApplySystemServicesSettings_Finished", SaveSettingsSucceed.ToString());
                }
            }
        }

        public override void OnCancelSettings()
        {
            if (HasChanges)
            {
                // Copies the configuration's values back over the child's settings, then lets the
                // child reset itself.
                UpdateSettingsValues<SNMPSettings>(ConfigurationService.Configuration.SystemServicesSettings.SNMPSettings, SNMPSettingsViewModel.SNMPSettings);
                SNMPSettingsViewModel.Cancel();
            }
        }

        /// <summary>
        /// Null-safe, reporting no errors before Create has run.
        /// </summary>
        public override bool HasErrors => SNMPSettingsViewModel?.HasErrors ?? false;


        protected override void OnDisposeManaged()
        {
            base.OnDisposeManaged();
            // The handler is unhooked before the child is disposed and dropped.
            SNMPSettingsViewModel.PropertyChanged -= SNMPSettingsViewModel_PropertyChanged;
            SNMPSettingsViewModel.Dispose();
            SNMPSettingsViewModel = null;
        }
    }
}
