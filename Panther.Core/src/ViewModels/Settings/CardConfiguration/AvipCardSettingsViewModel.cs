/*
 * Backs a dialog that shows and edits one AVIP input module's network settings and operating mode.
 * Create must run before Start, because Start and every pass-through property read Card. Start
 * pulls the card's current settings from the device in the background, copies them into backing
 * fields and subscribes to module status and transfer-progress messages that refresh the displayed
 * status. Saving pushes either the operating mode or the network settings back to the device, and
 * asks first when the mode changed or media is playing. Navigating away drops the subscriptions
 * and clears the mode list.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MvvmCross.Commands;
using Panther.Core.Devices.Events;
using Panther.Core.Extensions;
using Panther.Core.Model;
using Panther.Core.Providers;
using Panther.Core.ViewModels.Dialogs;

namespace Panther.Core.ViewModels.Settings.CardConfiguration
{
    public class AvipCardSettingsViewModel : MessageDialogViewModel
    {
        /// <summary>
        /// Status text shown to the user, built from Card.Status and, during an update, the
        /// transfer percentage.
        /// </summary>
        private string _moduleStatus;
        private AvipNetworkMode _selectedNetworkConfiguration;

        /// <summary>
        /// Editable static settings; all of these except _macAddress are copied back to the card
        /// when the network settings are applied.
        /// </summary>
        private string _ipAddress;
        private string _ipSubnet;
        private string _ipGateway;
        private string _ipDns1;
        private string _ipDns2;
        private string _macAddress;

        /// <summary>
        /// Values loaded from AvipDhcpSettings; ApplyCardNetworkSettingsAsync does not write them
        /// back, so edits here never reach the device.
        /// </summary>
        private string _dhcpIpAddress;
        private string _dhcpIpSubnet;
        private string _dhcpIpGateway;
        private string _dhcpIpDns1;
        private string _dhcpIpDns2;

        /// <summary>
        /// Loaded from the card, but not written back on save.
        /// </summary>
        private int _linkSpeed;
        /// <summary>
        /// Pending mode; it holds the enum's default until UpdateCardSettings copies the card's
        /// mode, and only ApplyCardSettingsAsync copies it to the card.
        /// </summary>
        private MediaInputCardOperatingMode _operatingMode;

        /// <summary>
        /// Tokens are kept so that OnNavigatingFrom can end the subscriptions that Start opens.
        /// </summary>
        private MvvmCross.Plugin.Messenger.MvxSubscriptionToken _moduleStatusUpdateMessageToken;
        private MvvmCross.Plugin.Messenger.MvxSubscriptionToken _moduleUpdateTransferProgressMessageToken;
        private MvvmCross.Plugin.Messenger.MvxSubscriptionToken _moduleCoreTemperatureAlertMessageToken;

        public Media4KInputCard Card { get; private set; }

        /// <summary>
        /// These pass straight through to the card and raise no change notifications of their own;
        /// OnModuleStatusChanged raises them when a status message arrives.
        /// </summary>
        public string StatusMessage => Card.StatusMessage;
        public bool IsModuleReady => Card.IsModuleReady;
        public bool ModuleHasError => Card.ModuleHasError;

        public string ModuleStatus
        {
            get { return _moduleStatus; }
            set
            {
                _moduleStatus = value;
                RaisePropertyChanged(() => ModuleStatus);
            }
        }

        /// <summary>
        /// True for both DHCP and Off, so static address entry is treated as enabled only in the
        /// remaining mode or modes.
        /// </summary>
        public bool IsDHCPEnabled => SelectedNetworkConfiguration == AvipNetworkMode.DHCP ||
                                     SelectedNetworkConfiguration == AvipNetworkMode.Off;

        public bool IsNetworkingEnabled => SelectedNetworkConfiguration != AvipNetworkMode.Off;
        /// <summary>
        /// True whenever the pending mode differs from the mode stored on the card, which changes
        /// only when ApplyCardSettingsAsync runs.
        /// </summary>
        public bool HasOperatingModeChanged => !(Card.OperatingMode == _operatingMode);
        public bool CanChangeOperatingMode => ConfigurationService.Configuration.Variant.SupportsAVIPOperatingModeChange;
        
        /// <summary>
        /// Also raises IsDHCPEnabled and IsNetworkingEnabled, because both are computed from this
        /// value and have no setters of their own.
        /// </summary>
        public AvipNetworkMode SelectedNetworkConfiguration
        {
            get => _selectedNetworkConfiguration;
            set
            {
                _selectedNetworkConfiguration = value;
                RaisePropertyChanged(() => SelectedNetworkConfiguration);
                RaisePropertyChanged(() => IsDHCPEnabled);
                RaisePropertyChanged(() => IsNetworkingEnabled);
            }
        }

        public string IPAddress
        {
            get => _ipAddress;
            set
            {
                _ipAddress = value;
                RaisePropertyChanged(() => IPAddress);
            }
        }

        public string IPSubnetMask
        {
            get => _ipSubnet;
            set
            {
                _ipSubnet = value;
                RaisePropertyChanged(() => IPSubnetMask);
            }
        }

        public string IPGateway
        {
            get => _ipGateway;
            set
            {
                _ipGateway = value;
                RaisePropertyChanged(() => IPGateway);
            }
        }

        public string IPDns1
        {
            get => _ipDns1;
            set
            {
                _ipDns1 = value;
                RaisePropertyChanged(() => IPDns1);
            }
        }

        public string IPDns2
        {
            get => _ipDns2;
            set
            {
                _ipDns2 = value;
                RaisePropertyChanged(() => IPDns2);
            }
        }

        public string MACAddress
        {
            get => _macAddress;
            set
            {
                _macAddress = value;
                RaisePropertyChanged(() => MACAddress);
            }
        }

        public string DHCP_IPAddress
        {
            get => _dhcpIpAddress;
            set
            {
                _dhcpIpAddress = value;
                RaisePropertyChanged(() => DHCP_IPAddress);
            }
        }

        public string DHCP_IPSubnetMask
        {
            get => _dhcpIpSubnet;
            set
            {
                _dhcpIpSubnet = value;
                RaisePropertyChanged(() => DHCP_IPSubnetMask);
            }
        }

        public string DHCP_IPGateway
        {
            get => _dhcpIpGateway;
            set
            {
                _dhcpIpGateway = value;
                RaisePropertyChanged(() => DHCP_IPGateway);
            }
        }

        public string DHCP_IPDns1
        {
            get => _dhcpIpDns1;
            set
            {
                _dhcpIpDns1 = value;
                RaisePropertyChanged(() => DHCP_IPDns1);
            }
        }

        public string DHCP_IPDns2
        {
            get => _dhcpIpDns2;
            set
            {
                _dhcpIpDns2 = value;
                RaisePropertyChanged(() => DHCP_IPDns2);
            }
        }

        public int LinkSpeed
        {
            get => _linkSpeed;
            set
            {
                _linkSpeed = value;
                RaisePropertyChanged(() => LinkSpeed);
            }
        }

        /// <summary>
        /// Display names for the operating modes. Create fills the list and OnNavigatingFrom clears
        /// it, and the list raises no change notification itself.
        /// </summary>
        public List<string> OperatingModes { get; private set; } = new List<string>();

        /// <summary>
        /// HasOperatingModeChanged depends on this value, so it is raised here as well.
        /// </summary>
        public MediaInputCardOperatingMode OperatingMode
        {
            get => _operatingMode;
            set
            {
                _operatingMode = value;
                RaisePropertyChanged(() => OperatingMode);
                RaisePropertyChanged(() => HasOperatingModeChanged);
            }
        }

        /// <summary>
        /// Create appends to OperatingModes without clearing it first. Calling it again before
        /// navigating away therefore adds every name a second time.
        /// </summary>
        public void Create(Media4KInputCard card)
        {
            Card = card;
            Title = "Module Settings" + " [" + Card.FullName + "]";
            ButtonOptions = MessageDialogOptions.AffirmativeAndNegative;

            LoadOperatingModes();
        }

        public override void Start()
        {
            base.Start();
            
            // Shows the current status right away, before the device pull finishes.
            ModuleStatus = $"{Card.Status}...";
            // The pull runs without being awaited, so Start goes on to subscribe and returns while
            // the settings are still loading.
            UpdateCardSettings().Forget();

            // Subscribe to update card status messages
            _moduleStatusUpdateMessageToken = Messenger.Subscribe<ModuleStatusUpdateMessage>(OnModuleStatusChanged);

            // Subscribe to update card transfer progress messages
            _moduleUpdateTransferProgressMessageToken = Messenger.Subscribe<ModuleUpdateTransferProgressMessage>(OnModuleUpdateTransferProgressChanged);

            // Subscribe to update card core temperature
            _moduleCoreTemperatureAlertMessageToken = Messenger.Subscribe<ModuleCoreTemperatureAlertMessage>(OnModuleCoreTemperatureAlertChanged);
        }

        /// <summary>
        /// Backing fields are written directly, so no notification fires per property. A single
        /// RaiseAllPropertiesChanged then refreshes every binding, and HasOperatingModeChanged
        /// reads false until the user picks another mode.
        /// </summary>
        private async Task UpdateCardSettings()
        {
            await DeviceManagerService.DeviceContext.State.PullAvipCardSettingsAsync(Card);
            PoplulateInitialNetworkSettings();
            _operatingMode = Card.OperatingMode;
            RaiseAllPropertiesChanged();
        }

        /// <summary>
        /// Messages for other cards are ignored. The affirmative and negative availability is
        /// raised too, because both are computed from IsModuleReady.
        /// </summary>
        private void OnModuleStatusChanged(ModuleStatusUpdateMessage obj)
        {
            if (obj.Card != Card)
                return;

            RaisePropertyChanged(() => ModuleHasError);
            RaisePropertyChanged(() => IsModuleReady);
            RaisePropertyChanged(() => CanExecuteAffirmative);
            RaisePropertyChanged(() => CanExecuteNegative);
            RaisePropertyChanged(() => StatusMessage);
            
            ModuleStatus = $"{Card.Status}...";
        }

        /// <summary>
        /// The percentage is shown only while the card reports UPDATING; for example, UPDATING with
        /// PercentComplete 42 gives "UPDATING...42%". In any other state ModuleStatus is left as it
        /// is.
        /// </summary>
        private void OnModuleUpdateTransferProgressChanged(ModuleUpdateTransferProgressMessage obj)
        {
            if (obj.Card != Card)
                return;

            if (Card.Status == Model.ModuleStatus.UPDATING)
            {
                ModuleStatus = $"{Card.Status}...{obj.PercentComplete}%";
            }
        }

        /// <summary>
        /// After filtering by card, the handler takes no further action.
        /// </summary>
        private void OnModuleCoreTemperatureAlertChanged(ModuleCoreTemperatureAlertMessage obj)
        {
            // Ignore alerts that don't pertain to this module
            if (Card != obj.Card)
                return;
        }

        /// <summary>
        /// The device subscription for core-temperature events is requested before base navigation,
        /// and its task is not awaited.
        /// </summary>
        protected override void OnNavigatingTo()
        {
            DeviceManagerService.DeviceContext.State.SubscribeToEventCategoryAsync("MODULE_CORE_TEMPERATURE");
            base.OnNavigatingTo();
        }

        /// <summary>
        /// Undoes what OnNavigatingTo and Start set up. OperatingModes is cleared so that a later
        /// Create starts from an empty list.
        /// </summary>
        protected override void OnNavigatingFrom()
        {
            DeviceManagerService.DeviceContext.State.UnsubscribeToEventCategoryAsync("MODULE_CORE_TEMPERATURE");
            Messenger?.UnsubscribeGuarded(ref _moduleStatusUpdateMessageToken);
            Messenger?.UnsubscribeGuarded(ref _moduleUpdateTransferProgressMessageToken);
            Messenger?.UnsubscribeGuarded(ref _moduleCoreTemperatureAlertMessageToken);

            OperatingModes.Clear();

            base.OnNavigatingFrom();
        }

        /// <summary>
        /// Writes fields without going through the setters, so the caller must raise change
        /// notifications afterwards.
        /// </summary>
        private void PoplulateInitialNetworkSettings()
        {
            _selectedNetworkConfiguration = Card.AvipEthernetSettings.Mode;
            _ipAddress = Card.AvipEthernetSettings.IPAddress;
            _ipGateway = Card.AvipEthernetSettings.IPGateway;
            _ipSubnet = Card.AvipEthernetSettings.IPSubnetMask;
            _macAddress = Card.AvipEthernetSettings.MACAddress;
            _ipDns1 = Card.AvipEthernetSettings.IP_DNS1;
            _ipDns2 = Card.AvipEthernetSettings.IP_DNS2;
            _dhcpIpAddress = Card.AvipEthernetSettings.AvipDhcpSettings.IPAddress;
            _dhcpIpGateway = Card.AvipEthernetSettings.AvipDhcpSettings.IPGateway;
            _dhcpIpSubnet = Card.AvipEthernetSettings.AvipDhcpSettings.IPSubnetMask;
            _dhcpIpDns1 = Card.AvipEthernetSettings.AvipDhcpSettings.IP_DNS1;
            _dhcpIpDns2 = Card.AvipEthernetSettings.AvipDhcpSettings.IP_DNS2;
            _linkSpeed = Card.AvipEthernetSettings.LinkSpeed;
        }

        /// <summary>
        /// Copies the mode, address, gateway, mask and both DNS values onto the card's settings
        /// object before the push. The MAC address, the DHCP values and the link speed stay as the
        /// card already has them.
        /// </summary>
        private async Task ApplyCardNetworkSettingsAsync()
        {
            Card.AvipEthernetSettings.Mode = _selectedNetworkConfiguration;
            Card.AvipEthernetSettings.IPAddress = _ipAddress;
            Card.AvipEthernetSettings.IPGateway = _ipGateway;
            Card.AvipEthernetSettings.IPSubnetMask = _ipSubnet;
            Card.AvipEthernetSettings.IP_DNS1 = _ipDns1;
            Card.AvipEthernetSettings.IP_DNS2 = _ipDns2;

            await DeviceManagerService.DeviceContext.State.PushAvipCardNetworkSettingsAsync(Card);
        }

        /// <summary>
        /// The card's mode is set before the push, so HasOperatingModeChanged reads false
        /// afterwards.
        /// </summary>
        private async Task ApplyCardSettingsAsync()
        {
            Card.OperatingMode = _operatingMode;
            await DeviceManagerService.DeviceContext.State.PushAvipCardSettingsAsync(Card);
        }

        /// <summary>
        /// Walks the values in the order Enum.GetValues returns them and names only Standard and
        /// Sync_1x8; any other member adds no entry. With both present the list is "Standard",
        /// "Synchronized".
        /// </summary>
        private void LoadOperatingModes()
        {
            foreach (MediaInputCardOperatingMode mode in Enum.GetValues(typeof(MediaInputCardOperatingMode)))
            {
                switch (mode)
                {
                    case MediaInputCardOperatingMode.Standard:
                        OperatingModes.Add("Standard");
                        break;
                    case MediaInputCardOperatingMode.Sync_1x8:
                        OperatingModes.Add("Synchronized");
                        break;
                }
            }
        }

        public override string AffirmativeButtonText => "Save and close";
        /// <summary>
        /// Both buttons stay disabled until the module is ready, and OnModuleStatusChanged
        /// re-raises them as the status changes.
        /// </summary>
        public override bool CanExecuteAffirmative => IsModuleReady;
        public override bool CanExecuteNegative => IsModuleReady;

        /// <summary>
        /// A changed operating mode takes priority: confirming it pushes only the mode, and network
        /// edits are not pushed on that path. Otherwise, while media is playing, network settings
        /// are pushed only after confirmation; if nothing is playing they are pushed at once.
        /// base.OnAffirmativeAsync still runs when the user answers No.
        /// </summary>
        protected override async Task OnAffirmativeAsync()
        {
            UsageReporting.ReportUsage("AvipCardSettingsViewModel_SaveAndClose", Card.FullName ?? "");

            if (HasOperatingModeChanged)
            {
                var options = new DialogSettings
                {
                    AffirmativeButtonText = "Yes, change operating mode",
                    NegativeButtonText = "No"
                };

                // Only an Affirmative result applies the mode; any other result skips the push.
                if (await InteractionService.ShowContentDialogAsync("Change operating mode?", "When you change the operating mode, your module will reboot.\nWhen your module reboots, the media will stop playing\n\nAre you sure you want to change the operating mode?", MessageDialogOptions.AffirmativeAndNegative, options) == MessageDialogButtons.Affirmative)
                    await ApplyCardSettingsAsync();
            }
            else if (Card.IsPlaying)
            {
                var options = new DialogSettings
                {
                    AffirmativeButtonText = "Yes, change settings",
                    NegativeButtonText = "No, continue playback"
                };

                if (await InteractionService.ShowContentDialogAsync("Stop playback and change network settings?", "You are playing media. When you change your network settings, your media stops playing.\nIf you change your IP address, your media might not play when you select ▶\n\nAre you sure you want to change your network settings?", MessageDialogOptions.AffirmativeAndNegative, options) == MessageDialogButtons.Affirmative)
                    await ApplyCardNetworkSettingsAsync();
            }
            else
                await ApplyCardNetworkSettingsAsync();

            await base.OnAffirmativeAsync();
        }

        protected override Task OnNegativeAsync()
        {
            UsageReporting.ReportUsage("AvipCardSettingsViewModel_Close", Card.FullName ?? "");

            return base.OnNegativeAsync();
        }

        /// <summary>
        /// The reboot request is not awaited and the dialog stays open, so progress arrives through
        /// the status messages.
        /// </summary>
        [WCCommand("RebootModule")]
        public void RebootModule()
        {
            // Reports $"{Card}", the card's string form, while save and close report
            // Card.FullName.
            UsageReporting.ReportUsage("AvipCardSettingsViewModel_RebootModule", $"{Card}");
            
            DeviceManagerService.DeviceContext.State.RebootModuleAsync(Card);
        }

        /// <summary>
        /// Asks the whole unit to restart without awaiting, then calls NegativeAsync.
        /// </summary>
        [WCCommand("RestartDevice")]
        public void RestartDevice()
        {
            UsageReporting.ReportUsage("AvipCardSettingsViewModell_RestartDevice", $"{Card}");
            
            DeviceManagerService.DeviceContext.State.RestartUnitAsync();
            
            NegativeAsync();
        }
    }
}
