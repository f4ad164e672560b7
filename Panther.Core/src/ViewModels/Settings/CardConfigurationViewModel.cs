/*
 * Hosts the card configuration editor. On Start it picks a product-specific child view model from
 * the exact type of the configuration's variant and exposes it as Current. It also subscribes to
 * messenger notices about card network and operating-mode changes. Each notice shows a dialog
 * offering to save the live configuration on the device now. Slot polling on the device is started
 * when the page is navigated to and stopped when it is navigated from, and the subscriptions are
 * released on managed dispose.
 */
using System;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Devices;
using Panther.Core.Devices.Variants;
using Panther.Core.Model;
using Panther.Core.Providers;
using Panther.Core.Services;
using Panther.Core.ViewModels.ConfigurationEditor;
using Panther.Core.ViewModels.Dialogs;
using Panther.Core.ViewModels.Settings.CardConfiguration;

namespace Panther.Core.ViewModels.Settings
{
    public class CardConfigurationViewModel : BaseSettingsPageViewModel
    {
        #region Fields

        /// <summary>
        /// MvvmCross keeps a subscription only while its token is referenced, so these fields keep
        /// the handlers active until OnDisposeManaged releases them.
        /// </summary>
        private MvxSubscriptionToken _aVIPNetworkSettingsChangedMessageToken;
        private MvxSubscriptionToken _aVIPOperatingModeChangedMessageToken;

        #endregion


        #region Constructor, Create, Start

        public override void Start()
        {
            // Anonymous object passed through ObjectCreator as the start parameter of whichever
            // child view model is created.
            var operationState = new { IsNewConfig = false, Configuration = ConfigurationService.Configuration };

            // Exact runtime types are compared, so a subclass of either variant, or any other
            // variant, leaves Current null.
            if (ConfigurationService.Configuration.Variant.GetType() == typeof(VPS10ProductVariant))
            {
                Current = ObjectCreator.CreateAndStart<VPS10ViewModel>(operationState);
            }
            else if (ConfigurationService.Configuration.Variant.GetType() == typeof(VPS7ProductVariant))
            {
                Current = ObjectCreator.CreateAndStart<VPS7ViewModel>(operationState);
            }

            _aVIPNetworkSettingsChangedMessageToken = Messenger.Subscribe<AVIPNetworkSettingsChangedMessage>(OnAVIPNetworkSettingsChanged);
            _aVIPOperatingModeChangedMessageToken = Messenger.Subscribe<AVIPOperatingModeChangedMessage>(OnAVIPOperatingModeChanged);

            // Base Start subscribes to device-context changes after the child is created.
            base.Start();
        }
        
        private async void OnAVIPOperatingModeChanged(AVIPOperatingModeChangedMessage obj)
        {
            // Both message types share the AVIPCardSettingsChangedMessage handler, which takes the
            // dialog title and text from the message.
            OnAVIPCardSettingsChanged(obj);
        }

        private async void OnAVIPNetworkSettingsChanged(AVIPNetworkSettingsChangedMessage obj)
        {
            OnAVIPCardSettingsChanged(obj);
        }

        private async void OnAVIPCardSettingsChanged(AVIPCardSettingsChangedMessage obj)
        {
            var settings = new DialogSettings
            {
                AffirmativeButtonText = "Yes, save now",
                NegativeButtonText = "No, save later"
            };
            var option = await InteractionService.ShowContentDialogAsync(obj.MessageTitle, obj.Message, MessageDialogOptions.AffirmativeAndNegative, settings);
            // Only Affirmative saves the live configuration; any other choice does nothing here.
            if (option == MessageDialogButtons.Affirmative)
            {
                await DeviceManagerService.DeviceContext.State.SaveLiveConfigAsync();
            }
        }
        #endregion

        #region Properties

        private IConfigurationViewModel _current;
        public IConfigurationViewModel Current
        {
            get { return _current; }
            set
            { 
                // Every assignment is reported, including null, which reports a null name.
                UsageReporting.ReportUsage("ConfigurationEditor_ModelChanged", value?.Name);
                _current = value;
                RaisePropertyChanged(nameof(Current));
            }
        }
        
        #endregion

        #region Events

        protected override void OnDisposeManaged()
        {
            // Null-conditional, so disposal does not throw when Messenger is null.
            Messenger?.UnsubscribeGuarded(ref _aVIPNetworkSettingsChangedMessageToken);
            Messenger?.UnsubscribeGuarded(ref _aVIPOperatingModeChangedMessageToken);

            base.OnDisposeManaged();
        }

        #endregion

        #region Polling Slots

        protected override void OnNavigatingTo()
        {
            // Not awaited: polling is started and navigation continues at once. Stopping in
            // OnNavigatingFrom is likewise not awaited.
            DeviceManagerService.DeviceContext.State.StartPollingSlotsAsync();
            base.OnNavigatingTo();
        }

        protected override void OnNavigatingFrom()
        {
            DeviceManagerService.DeviceContext.State.StopPollingSlotsAsync();
            base.OnNavigatingFrom();
        }

        #endregion

    }
}
