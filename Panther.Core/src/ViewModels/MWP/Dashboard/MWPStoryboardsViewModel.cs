/*
 * Lists the named storyboards of one canvas and tracks which one was last taken. Start builds a
 * view model for each matching storyboard, subscribes to preset take messages, and selects the
 * canvas's current storyboard. Each take message then moves the selection to the storyboard with
 * the taken number.
 */
using MvvmCross.Plugin.Messenger;
using Panther.Core.Devices.Events;
using Panther.Core.MVVM;
using Panther.Core.Providers;
using System.Linq;
using System;
using Panther.Core.ViewModels.Dialogs;
using MvvmCross.IoC;
using Panther.Core.Services;

namespace Panther.Core.ViewModels.MWP.Dashboard
{
    public class MWPStoryboardsViewModel : BaseViewModel
    {
        private Model.Canvas _canvas;
        private MWPStoryboardViewModel _loadedStoryboardViewModel;

        private MvxSubscriptionToken _presetTakeToken;




        public ObservableViewModelCollection<MWPStoryboardViewModel, Model.Storyboard> StoryboardViewModels { get; private set; }
            

        public Model.Canvas Canvas { get { return _canvas; } set { _canvas = value; RaisePropertyChanged(nameof(Canvas)); } }

        [MvxInject]
        public IPresetProvider PresetProvider { get; set; }


        public MWPStoryboardViewModel LoadedStoryboardViewModel { get { return _loadedStoryboardViewModel; } set { _loadedStoryboardViewModel = value; RaisePropertyChanged(nameof(LoadedStoryboardViewModel)); } }

        /// <summary>
        /// Canvas must be set before Start, which filters by it and reads its StbdCurrent.
        /// </summary>
        public override void Start()
        {
            //// Create and track view models for storyboards that are assigned to this canvas.
            //// We only want ones that have names, otherwise it's an unused blank in preset select.
            var storyboardEnumerable = new System.Collections.ObjectModel.ObservableCollection<Model.Storyboard>(
                ConfigurationService.Configuration.Storyboards.Where(s => s.Canvas == Canvas && (!string.IsNullOrEmpty(s.Name))));

            // The filtered storyboards are copied, so storyboards added to the configuration later
            // are not listed.
            StoryboardViewModels = new ObservableViewModelCollection<MWPStoryboardViewModel, Model.Storyboard>(
                collection: storyboardEnumerable,
                generator: (s) => 
                { 
                    var vm = ObjectCreator.CreateAndStart<MWPStoryboardViewModel>(new { storyboard = s });
                    return vm;
                });

            _presetTakeToken = Messenger?.Subscribe<PresetTakeMessage>(OnPresetTake);

            LoadedStoryboardViewModel = StoryboardViewModels.FirstOrDefault(s => s.Storyboard.Number == Canvas.StbdCurrent);
        }

        private void OnPresetTake(PresetTakeMessage obj)
        {
            // A taken number with no listed storyboard, such as an unnamed one filtered out in
            // Start, clears the selection.
            MWPStoryboardViewModel selectedModel =  StoryboardViewModels.FirstOrDefault(s => s.Storyboard.Number == obj.Number);
            
            LoadedStoryboardViewModel = selectedModel;
        }

        protected override void OnDisposeManaged()
        {
            // The subscription is removed before the list is disposed and nulled, so take messages
            // stop reaching OnPresetTake.
            Messenger?.Unsubscribe<PresetTakeMessage>(_presetTakeToken);

            StoryboardViewModels.Dispose();
            StoryboardViewModels = null;
        }
    }
}
