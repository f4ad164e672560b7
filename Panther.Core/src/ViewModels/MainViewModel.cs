/*
 * Backs the main window. It builds the window title from the application name and version, the
 * configuration or unit name and the license text, and it tracks a busy flag. It reacts to device
 * and module messages by showing dialogs, and the answer chosen in a dialog can lead to device
 * actions or navigation. Start subscribes to every message and to the device context's property
 * changes. The module status and media sync handlers use plain Subscribe, while the others are
 * marshalled to the main thread. UpdateConfigurationName is the shared step behind connection,
 * configuration and unit description changes.
 */
using MvvmCross;
using MvvmCross.ViewModels;
using Panther.Core.Devices.Events;
using Panther.Core.Extensions;
using Panther.Core.MVVM;
using Panther.Core.Resources;
using Panther.Core.ViewModels.Dialogs;
using System;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Model;
using Panther.Core.Services;
using Panther.Core.Networking;
using Panther.Core.Providers;

namespace Panther.Core.ViewModels
{
    public class MainViewModel : BaseViewModel
    {
        /// <summary>
        /// Each subscription token is kept in a field so the subscription stays alive, because the
        /// messenger references subscribers weakly by default.
        /// </summary>
        MvxSubscriptionToken _configurationChangedMessageToken;

        MvxSubscriptionToken _propertyChangedMessageToken;
        MvxSubscriptionToken _isBusyChangedMessageMessageToken;

        MvxSubscriptionToken _moduleCoreTemperatureAlertMessageToken;
        MvxSubscriptionToken _moduleStatusUpdateMessageToken;

        MvxSubscriptionToken _mediaStorageSyncStatusMessageToken;
        MvxSubscriptionToken _outputMemoryStatusMessageToken;

        #region IsBusy

        private bool _isBusy = false;

        /// <summary>
        /// Gets the IsBusy property.
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return _isBusy;
            }

            /// <summary>
            /// Sets the IsBusy property.
            /// </summary>
            set
            {
                _isBusy = value;
                RaisePropertyChanged(() => IsBusy);
            }
        }

        #endregion
        #region AppName

        /// <summary>
        /// Fixed when the view model is created; with no setter, the title only changes through the
        /// other parts.
        /// </summary>
        private string _appName = LocalStrings.ApplicationName;

        /// <summary>
        /// Gets the AppName property.
        /// </summary>
        public string AppName
        {
            get
            {
                return _appName;
            }
        }

        #endregion
        #region ConfigurationName

        private string _configurationName = "";

        /// <summary>
        /// Gets the ConfigurationName property.
        /// </summary>
        public string ConfigurationName
        {
            get
            {
                return _configurationName;
            }

            /// <summary>
            /// Sets the ConfigurationName property.
            /// </summary>
            set
            {
                // AppTitle is computed, so it is raised here as well.
                _configurationName = value;
                RaisePropertyChanged(() => ConfigurationName);
                RaisePropertyChanged(() => AppTitle);
            }
        }

        #endregion

        #region LicenseText

        private string _licenseText = "";

        /// <summary>
        /// Gets the LicenseText property.
        /// </summary>
        public string LicenseText
        {
            get
            {
                return _licenseText;
            }

            /// <summary>
            /// Sets the LicenseText property.
            /// </summary>
            set
            {
                _licenseText = value;
                RaisePropertyChanged(() => LicenseText);
                RaisePropertyChanged(() => AppTitle);
            }
        }

        #endregion

        public string AppTitle
        {
            // Placeholders are reordered: the name prefix comes first, then the application name
            // and version, then the license suffix. With name "Lab", app "App", version "2.1" and
            // license "Trial", this gives "Lab - App v2.1 - Trial". With both name and license
            // empty, it is just "App v2.1".
            get { return string.Format("{2}{0} v{1}{3}",
                AppName,
                Application.ApplicationVersion,
                string.IsNullOrEmpty(ConfigurationName) ? "" : ConfigurationName + " - ",
                string.IsNullOrEmpty(LicenseText) ? "" : " - " + LicenseText); }
        }

        #region Constructors

        public MainViewModel()
        {
        }

        #endregion

        public override void Start()
        {
            _configurationChangedMessageToken = this.Messenger.SubscribeOnMainThread<ConfigurationChangedMesssage>(DoConfigurationChanged);

            _propertyChangedMessageToken = this.Messenger.SubscribeOnMainThread<PropertyChangedMessage>(DoPropertyChangedMessage);

            _isBusyChangedMessageMessageToken = this.Messenger.SubscribeOnMainThread<IsBusyChangedMesssage>(DoIsBusy);

            _moduleCoreTemperatureAlertMessageToken = this.Messenger.SubscribeOnMainThread<ModuleCoreTemperatureAlertMessage>(OnModuleCoreTemperatureAlertMessage);
            _moduleStatusUpdateMessageToken = this.Messenger.Subscribe<ModuleStatusUpdateMessage>(OnModuleStatusChanged);

            _mediaStorageSyncStatusMessageToken = this.Messenger.Subscribe<MediaStorageSyncStatusMessage>(OnMediaStorageSyncStatusMessage);

            _outputMemoryStatusMessageToken = this.Messenger.SubscribeOnMainThread<OutputMemoryStatusMessage>(OnOutputMemoryStatusMessage);

            DeviceManagerService.DeviceContext.PropertyChanged += DeviceContext_PropertyChanged;
        }

        void DeviceContext_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            UpdateConfigurationName();
        }

        void DoIsBusy(IsBusyChangedMesssage obj)
        {
            IsBusy = obj.IsBusy;
        }

        void DoConfigurationChanged(ConfigurationChangedMesssage message)
        {
            UpdateConfigurationName();
        }

        private async void OnModuleCoreTemperatureAlertMessage(ModuleCoreTemperatureAlertMessage obj)
        {
            // HasFlag tests only the OverTemperature bit, so a message that also carries other
            // alert flags still shows the dialog.
            if (obj.Alerts.HasFlag(ModuleHealthAlerts.OverTemperature))
            {
                using (var vm = ObjectCreator.CreateAndStart<ModuleHealthAlertDialogViewModel>(new { obj.Card }))
                {
                    await InteractionService.ShowContentDialogAsync(vm);
                }
            }
        }

        /// <summary>
        /// Each check runs on its own, so one message can start several actions. Going from BUSY to
        /// UNKNOWN skips the slot reload, because BUSY is excluded as the old status, but it still
        /// updates the module operation. Going from any other tracked status to UNKNOWN reloads
        /// only that card's slot.
        /// </summary>
        private async void OnModuleStatusChanged(ModuleStatusUpdateMessage obj)
        {
            // check for I/O update status change
            if (obj.OldStatus != ModuleStatus.UNKNOWN &&
                obj.OldStatus != ModuleStatus.BUSY &&
                obj.OldStatus != ModuleStatus.SYNCING &&
                obj.NewStatus == ModuleStatus.UNKNOWN)
            {
                // reload just this card
                await DeviceManagerService.DeviceContext.State.UpdateSlotAsync(obj.Card.Slot);
            }

            // indicates changing to or from a busy/not-busy state
            if (obj.OldStatus == ModuleStatus.BUSY || obj.NewStatus == ModuleStatus.BUSY)
            {
                await DeviceManagerService.DeviceContext.State.UpdateModuleOperationAsync(obj.Card);
            }

            if (obj.NewStatus == ModuleStatus.UPDATEFAILED)
            {
                using (var vm = ObjectCreator.CreateAndStart<ModuleFailedDialogViewModel>(new { obj.Card }))
                {
                    await InteractionService.ShowContentDialogAsync(vm);

                    // An affirmative answer opens the settings page on the card configuration
                    // section.
                    if (vm.Result == MessageDialogButtons.Affirmative)
                    {
                        var settingMenu = new SettingMenu() { SettingType = SettingTypes.CardConfiguration };
                        await NavigationService.Navigate<SettingsPageViewModel, SettingMenu>(settingMenu);
                    }
                }
            }

            if (obj.NewStatus == ModuleStatus.BOOTFAILED)
            {
                using (var vm = ObjectCreator.CreateAndStart<ModuleBootFailedDialogViewModel>(new { obj.Card }))
                {
                    await InteractionService.ShowContentDialogAsync(vm);

                    // An affirmative answer reboots only this module; the first auxiliary button
                    // restarts the whole unit instead.
                    if (vm.Result == MessageDialogButtons.Affirmative)
                    { await DeviceManagerService.DeviceContext.State.RebootModuleAsync(obj.Card); }
                    else if (vm.Result == MessageDialogButtons.FirstAuxiliary)
                    {
                        await DeviceManagerService.DeviceContext.State.RestartUnitAsync();
                    }
                }
            }

            if (obj.NewStatus == ModuleStatus.CARDFAILED)
            {
                using (var vm = ObjectCreator.CreateAndStart<ModuleCardFailedDialogViewModel>(new { obj.Card }))
                {
                    await InteractionService.ShowContentDialogAsync(vm);

                    if (vm.Result == MessageDialogButtons.Affirmative)
                    {
                        await DeviceManagerService.DeviceContext.State.RebootModuleAsync(obj.Card);
                    }
                    else if (vm.Result == MessageDialogButtons.FirstAuxiliary)
                    {
                        await DeviceManagerService.DeviceContext.State.RestartUnitAsync();
                    }

                }
            }
        }

        private async void OnMediaStorageSyncStatusMessage(MediaStorageSyncStatusMessage obj)
        {
            // A completed sync with result code 0 and any status other than Completed show
            // nothing.
            if ((obj.Status == MediaStorageSyncStatus.Completed) && (obj.ResultCode != 0))
            {
                //Failure
                var dialogSettings = new DialogSettings();
                dialogSettings.AffirmativeButtonText = "Close";
                string output = $"Media synchronization failed on module [{obj.Card.FullName}].\n\nCheck your FTP client settings are correct, and try again.";

                await InteractionService.ShowContentDialogAsync("Media synchronization failed", output, MessageDialogOptions.Affirmative, dialogSettings);
            }
        }

        /// <summary>
        /// While the connection is open, the title shows the host and the unit description: host
        /// "H" with description "D" gives "H - D", and an empty description gives just "H".
        /// Otherwise it falls back to the configuration's own name, or to an empty string.
        /// </summary>
        void UpdateConfigurationName()
        {
            if (DeviceManagerService.DeviceContext.Device.Connection.State == ConnectionState.Open)
            {
                var unitDescription = ConfigurationService?.Configuration?.SystemSettings?.UnitDescription;

                var unitAddress = DeviceManagerService?.DeviceContext?.Device?.Connection.Name;

                ConfigurationName = string.IsNullOrEmpty(unitDescription)
                    ? unitAddress
                    : $"{unitAddress} - {unitDescription}";
            }
            else
            {
                ConfigurationName = ConfigurationService?.Configuration?.Name ?? "";
            }
        }

        private async void OnOutputMemoryStatusMessage(OutputMemoryStatusMessage message)
        {
            // Any status other than OK opens the dialog for the card named in the message.
            if (message.MemoryStatus != OutputMemoryStatus.OK)
            {
                using (var vm = ObjectCreator.CreateAndStart<OutputMemoryStatusDialogViewModel>(new { message.Card }))
                {
                    await InteractionService.ShowContentDialogAsync(vm);
                }
            }
        }

        void DoPropertyChangedMessage(PropertyChangedMessage obj)
        {
            // Of all property changes, only a unit description change refreshes the title; every
            // message is still traced with the tag "pc".
            if (obj.PropertyName == "UnitDescription")
            {
                UpdateConfigurationName();
            }

            MvxOldLog.TaggedTrace("pc", obj?.Trace());
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
        }
    }
}
