/*
 * Lists the named presets of one canvas and tracks which one is loaded. Start builds a view model
 * for each matching storyboard, subscribes to view state changes, and makes the first selection
 * from the device's current control state. Each later view state message repeats that selection.
 * RestoreAllDefaultSources runs the restore command of every listed preset.
 */
using MvvmCross.Plugin.Messenger;
using Panther.Core.Contexts;
using Panther.Core.MVVM;
using Panther.Core.Providers;
using Panther.Core.Services;
using Panther.Core.ViewModels.Dialogs;
using System;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.IoC;

namespace Panther.Core.ViewModels.MWP.Dashboard
{
    public class MWPMeetingStoryboardsViewModel : BaseViewModel
    {
        private Model.Canvas _canvas;
        private MWPMeetingStoryboardViewModel _loadedStoryboardViewModel;

        private MvxSubscriptionToken _viewstateChangingToken;

        public ObservableViewModelCollection<MWPMeetingStoryboardViewModel, Model.Storyboard> StoryboardViewModels { get; private set; }
            

        public Model.Canvas Canvas { get { return _canvas; } set { _canvas = value; RaisePropertyChanged(nameof(Canvas)); } }

        

        public MWPMeetingStoryboardViewModel LoadedStoryboardViewModel { get { return _loadedStoryboardViewModel; } set { _loadedStoryboardViewModel = value; RaisePropertyChanged(nameof(LoadedStoryboardViewModel)); } }

        public override void Start()
        {
            //// Create and track view models for storyboards that are assigned to this canvas.
            //// We only want ones that have names, otherwise it's an unused blank in preset select.
            var storyboardEnumerable = new System.Collections.ObjectModel.ObservableCollection<Model.Storyboard>(
                ConfigurationService.Configuration.Storyboards.Where(s => s.Canvas == Canvas && (!string.IsNullOrEmpty(s.Name))));

            // The filtered storyboards are copied into a new ObservableCollection, so storyboards
            // added to the configuration after Start do not appear in this list.
            StoryboardViewModels = new ObservableViewModelCollection<MWPMeetingStoryboardViewModel, Model.Storyboard>(
                collection: storyboardEnumerable,
                generator: (s) => 
                { 
                    var vm = ObjectCreator.CreateAndStart<MWPMeetingStoryboardViewModel>(new { Item = s });
                    return vm;
                });

            _viewstateChangingToken = Messenger?.Subscribe<Devices.Events.ViewStateChangingMessage>(OnViewStateChanging);
            // The first selection comes from the control block of the device configuration, before
            // any view state message arrives.
            Model.MeetingControl meetingControl = DeviceManagerService.DeviceContext.Device.Configuration.Control;
            SetSelected(meetingControl.ViewState, meetingControl.PresetCurrent.ToString());
        }

        /// <summary>
        /// Selection is matched as text because messages carry the value as a string; for example,
        /// preset 3 becomes "3" and matches the storyboard numbered 3. Any state other than Preset,
        /// or a preset with no listed storyboard, clears the selection.
        /// </summary>
        private void SetSelected(Model.MWPMeetingViewState viewState, string value)
        {
            if (viewState == Model.MWPMeetingViewState.Preset)
            {
                MWPMeetingStoryboardViewModel selectedModel = StoryboardViewModels.FirstOrDefault(s => s.Storyboard.Number.ToString() == value);
                LoadedStoryboardViewModel = selectedModel;
            }
            else
            {
                LoadedStoryboardViewModel = null;
            }
        }

        private void OnViewStateChanging(Devices.Events.ViewStateChangingMessage obj)
        {
            SetSelected(obj.State, obj.Value);
        }

        protected override void OnDisposeManaged()
        {
            // Removing the subscription first stops view state messages from reaching SetSelected
            // after StoryboardViewModels is set to null.
            Messenger?.Unsubscribe<Devices.Events.ViewStateChangingMessage>(_viewstateChangingToken);

            StoryboardViewModels.Dispose();
            StoryboardViewModels = null;
        }

        [WCCommand]
        public async Task RestoreAllDefaultSources()
        {
            UsageReporting.ReportUsage("MWP_Dashboard_RestoreAllDefaultSources", "");
            
            // Presets are restored one at a time in list order. An exception from one await ends
            // the loop and leaves the later presets unrestored.
            foreach (MWPMeetingStoryboardViewModel storyboard in StoryboardViewModels)
            {
                await storyboard.RestoreDefaultSourcesAsync();
            }
        }
    }
}
