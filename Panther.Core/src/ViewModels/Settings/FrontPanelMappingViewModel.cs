/*
 * Hosts the front-panel button mapping page. Start builds the preset, source and window mode view
 * models from the current device configuration and subscribes to selection-change messages. Each
 * such message makes every mode re-run its rules and refreshes HasError and the save command's
 * can-execute state. Saving asks every mode to write its choices back into the model first, and
 * only then tells the device state to save the mapping.
 */
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;

using Panther.Core.Model;
using Panther.Core.Extensions;
using Panther.Core.MVVM;
using Panther.Core.Providers;
using Panther.Core.ViewModels.Settings.FrontPanels;

using System;
using System.Linq;
using System.Threading.Tasks;

namespace Panther.Core.ViewModels.Settings
{
    public class FrontPanelMappingViewModel : BaseSettingsPageViewModel
    {
        public ObservableNotifiableCollection<MappingModeViewModelBase> Modes { get; } = new ObservableNotifiableCollection<MappingModeViewModelBase>();

        /// <summary>
        /// True when at least one mode reports an error. The mode list is empty before Start, so
        /// HasError is false then.
        /// </summary>
        public bool HasError => Modes.Any(m => m.HasError);

        public int CurrentRevision
        {
            get;
            private set;
        }

        private MvxSubscriptionToken? _slotCardChangedMesssageToken;

        public override void Start()
        {
            base.Start();

            var configuration = ConfigurationService.Configuration;

            var preset = ObjectCreator.Create<PresetModeViewModel>(new { configuration });
            var source = ObjectCreator.Create<SourceModeViewModel>(new { configuration });
            var window = ObjectCreator.Create<WindowModeViewModel>(new { configuration });

            Modes.Add(preset);
            Modes.Add(source);
            Modes.Add(window);

            // The handler runs on the main thread because it raises bindings. The token is kept in
            // a field so the subscription stays alive and can be removed on dispose.
            _slotCardChangedMesssageToken = Messenger.SubscribeOnMainThread<FrontPanelMappingItemSelectionChanged>(DoFrontPanelMappingItemSelectionChanged);
        }

        protected override void OnDisposeManaged()
        {
            base.OnDisposeManaged();

            Messenger.Unsubscribe<FrontPanelMappingItemSelectionChanged>(_slotCardChangedMesssageToken);
        }

        private void DoFrontPanelMappingItemSelectionChanged(FrontPanelMappingItemSelectionChanged obj)
        {
            // Rules run for all modes, because a selection in one mode can affect errors reported
            // elsewhere.
            Modes.ForEach(m => m.ApplyRules());
            RaisePropertyChanged(nameof(HasError));
            RaisePropertyChanged(nameof(CanSaveButtonMapping));
        }

        [WCCommand("SaveButtonMapping", "CanSaveButtonMapping")]
        public async Task SaveButtonMappingAsync()
        {
            UsageReporting.ReportUsage("FrontPanelMappingViewModel_SaveButtonMapping", "");

            // Modes write into the configuration model before the device save, so the save sends
            // the values chosen on this page.
            Modes.ForEach(m => m.Save());

            await DeviceManagerService.DeviceContext.State.SaveFrontPanelButtonMappingAsync();
        }

        /// <summary>
        /// Named as the can-execute member of the SaveButtonMapping command.
        /// </summary>
        public bool CanSaveButtonMapping => !HasError;
    }

    public class FrontPanelMappingItemSelectionChanged : MvxMessage
    {
        public FrontPanelMappingItemSelectionChanged(object sender) : base(sender)
        {
        }
    }
}
