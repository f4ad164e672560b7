/*
 * Keeps a caller-supplied EthernetSettings as the editable copy that the page's properties read
 * and write, including its nested DHCP settings. Saving does anything only when the copy has
 * changes and the user confirms a prompt. Then the copy is written into the live configuration and
 * applied on the device, Ethernet restarts, the session disconnects, a blank configuration loads
 * and the app returns home. SaveNetworkSettingsSucceed records that attempt as null while running,
 * then true or false. Cancel copies the live values back over the copy and refreshes every bound
 * property.
 */
using Panther.Core.Devices.Controllers;
using Panther.Core.Model;
using Panther.Core.ViewModels.Dialogs;
using System.Threading.Tasks;

namespace Panther.Core.ViewModels.Settings
{
    /// <summary>
    /// Edits a copy of the Ethernet settings; saving applies them on the device and ends the
    /// session.
    /// </summary>
    public class NetworkSettingsViewModel : BaseSettingsPageViewModel
    {

        /// <summary>
        /// The given object becomes the copy itself, and accepting its changes sets the baseline
        /// that HasChanges measures edits against.
        /// </summary>
        public void Create(EthernetSettings item)
        {
            CopyEthernetSettings = item;
            CopyEthernetSettings.AcceptChanges();
        }

        public override bool ShowSaveButton
        {
            get { return true; }
        }

        public override bool HasChanges
        {
            get { return CopyEthernetSettings.HasChanges(); }
        }

        /// <summary>
        /// With no edits, no prompt is shown and nothing is sent to the device.
        /// </summary>
        public override async Task OnSaveSettings()
        {
            if (HasChanges)
            {
                await ApplyNetworkSettings();
            }
        }

        public override void OnCancelSettings()
        {
            UndoNetworkSettings();
        }

        private async Task ApplyNetworkSettings()
        {
            UsageReporting.ReportUsage("Settings_ApplyNetworkSettings");
            DialogSettings options = new DialogSettings();
            options.AffirmativeButtonText = "Yes, change network settings";
            options.NegativeButtonText = "No, thanks";
            // The prompt warns of the disconnect because the steps below restart Ethernet and
            // return to the home page.
            var result = await InteractionService.ShowContentDialogAsync("Change Network Settings!", $"You are about to change the network settings on your device: {DeviceManagerService.DeviceContext.Device.Connection.Name}\n\nYou will be disconnected from the device and returned to the Home page.\n\nDo you want to continue?", MessageDialogOptions.AffirmativeAndNegative, options);
            // Any answer but Affirmative returns at once: the configuration, the outcome flag and
            // the finished usage report are all left untouched.
            if (result == MessageDialogButtons.Affirmative)
            {
                try
                {
                    // Cleared before the first step, so a view bound to the flag drops the earlier
                    // outcome while this attempt runs.
                    SaveNetworkSettingsSucceed = null;
                    // The DHCP settings are copied on their own, since the top-level copy is taken
                    // to leave them out.
                    UpdateSettingsValues(CopyEthernetSettings, ConfigurationService.Configuration.EthernetSettings);
                    UpdateSettingsValues(CopyEthernetSettings.DHCPSettings, ConfigurationService.Configuration.EthernetSettings.DHCPSettings);
                    // Order matters: the settings reach the device before its Ethernet restarts,
                    // and the disconnect follows because the old address may no longer answer.
                    await DeviceManagerService.DeviceContext.State.ApplyNetworkSettingsAsync();
                    // The Ethernet controller is looked up through the connected device's
                    // controllers at this point rather than held by the page.
                    await DeviceManagerService.DeviceContext.Device.Controllers.Get<IEthernetController>().RestartEthernet();
                    await DeviceManagerService.DeviceContext.State.DisconnectAsync();
                    // A blank configuration replaces the one from the old connection before
                    // navigating home.
                    await ConfigurationService.LoadBlankAsync();
                    await DeviceManagerService.DeviceContext.State.LoadConfigurationAsync(ConfigurationService.Configuration);
                    await NavigationService.Navigate<HomePageViewModel>();
                    // Set only after the navigation home completes; a throw from any earlier await
                    // lands in the catch, possibly after the device has already been disconnected.
                    SaveNetworkSettingsSucceed = true;
                }
                catch
                {
                    // Every exception is swallowed here, and the outcome flag is the only record
                    // of the failure.
                    SaveNetworkSettingsSucceed = false;
                }
                finally
                {
                    // By this point the flag is always True or False, since the try sets true at
                    // its end and the catch sets false.
                    UsageReporting.ReportUsage("Settings_ApplyNetworkSettings_Finished", SaveNetworkSettingsSucceed?.ToString());
                }
            }
        }

        private void UndoNetworkSettings()
        {
            // Undo only when the copy differs; the live values are then copied back over the
            // edited copy.
            if (HasChanges)
            {
                UpdateSettingsValues(ConfigurationService.Configuration.EthernetSettings, CopyEthernetSettings);
                UpdateSettingsValues(ConfigurationService.Configuration.EthernetSettings.DHCPSettings, CopyEthernetSettings.DHCPSettings);
                // Re-raised as a whole so bound fields reread every value the copy now holds after
                // being overwritten.
                RaiseAllPropertiesChanged();
            }
        }

        /// <summary>
        /// Null means no outcome to show; true or false is the result of the last confirmed apply.
        /// </summary>
        private bool? _saveNetworkSettingsSucceed = null;

        public bool? SaveNetworkSettingsSucceed
        {
            get { return _saveNetworkSettingsSucceed; }
            set
            {
                _saveNetworkSettingsSucceed = value;
                RaisePropertyChanged(() => SaveNetworkSettingsSucceed);
            }
        }
        public EthernetSettings CopyEthernetSettings { get; private set; }

        /// <summary>
        /// True only when SecureMode is On; setting false stores Off.
        /// </summary>
        public bool IsSecureConnection
        {
            get { return this.CopyEthernetSettings.SecureMode == Secure_Mode.On; }

            set
            {
                this.CopyEthernetSettings.SecureMode = value ? Secure_Mode.On : Secure_Mode.Off;
                this.RaisePropertyChanged(() => IsSecureConnection);
            }
        }

        /// <summary>
        /// Fixed at true, so the secure-connection control is never disabled from this page.
        /// </summary>
        public bool CanIsSecureConnection
        {
            get { return true; }
        }

        /// <summary>
        /// Read-only and derived from the DHCP flag; SelectedNetworkConfiguration raises its change
        /// notice when that flag changes.
        /// </summary>
        public bool IsDHCPEnabled
        {
            get { return CopyEthernetSettings.DHCPSettings.Enabled == DHCP_Enabled.On; }
        }

        public string IPAddress
        {
            get { return this.CopyEthernetSettings.IPAddress; }

            set
            {
                this.CopyEthernetSettings.IPAddress = value;
                this.RaisePropertyChanged(() => IPAddress);
            }
        }

        public string IPSubnetMask
        {
            get { return this.CopyEthernetSettings.IPSubnetMask; }

            set
            {
                this.CopyEthernetSettings.IPSubnetMask = value;
                this.RaisePropertyChanged(() => IPSubnetMask);
            }
        }

        public string IPGateway
        {
            get { return this.CopyEthernetSettings.IPGateway; }

            set
            {
                this.CopyEthernetSettings.IPGateway = value;
                this.RaisePropertyChanged(() => IPGateway);
            }
        }

        /// <summary>
        /// Read-only, so the page can show the MAC address but never edit it.
        /// </summary>
        public string MACAddress
        {
            get { return this.CopyEthernetSettings.MACAddress; }
        }

        /// <summary>
        /// These DHCP values are read-only here and come from the copy's nested DHCPSettings, which
        /// the cancel path restores together with the top-level fields.
        /// </summary>
        public string DHCP_IPAddress
        {
            get { return this.CopyEthernetSettings.DHCPSettings.IPAddress; }
        }

        public string DHCP_IPSubnetMask
        {
            get { return this.CopyEthernetSettings.DHCPSettings.IPSubnetMask; }
        }

        public string DHCP_IPGateway
        {
            get { return this.CopyEthernetSettings.DHCPSettings.IPGateway; }
        }

        /// <summary>
        /// Maps the DHCP flag to the two-way choice; anything other than DHCP is stored as Off.
        /// </summary>
        public NetworkConfiguration SelectedNetworkConfiguration
        {
            get
            {
                if (CopyEthernetSettings.DHCPSettings.Enabled == DHCP_Enabled.On)
                {
                    return NetworkConfiguration.DHCP;
                }
                else
                {
                    return NetworkConfiguration.Static;
                }
            }

            set
            {
                if (value == NetworkConfiguration.DHCP)
                {
                    CopyEthernetSettings.DHCPSettings.Enabled = DHCP_Enabled.On;
                }
                else
                {
                    CopyEthernetSettings.DHCPSettings.Enabled = DHCP_Enabled.Off;
                }
                RaisePropertyChanged(() => SelectedNetworkConfiguration);
                // IsDHCPEnabled is derived from the same flag, so it is raised here too.
                RaisePropertyChanged(() => IsDHCPEnabled);
            }
        }
    }
}
