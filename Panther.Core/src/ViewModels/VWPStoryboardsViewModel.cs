/*
 * Lists the named storyboards (presets) of one canvas and runs the commands on them. Create must
 * run first: it sets the canvas and builds the wrapper collection, which makes one
 * VWPStoryboardViewModel per storyboard. Start then marks the canvas's current storyboard and
 * subscribes to messenger events, and OnDisposeManaged unsubscribes and disposes the collection.
 * Saved, deleted and undo/redo messages re-sync the list from PresetManagerService, filtered to
 * this canvas. Take and current-storyboard messages change which entry is marked as loaded.
 * Commands open the add/edit dialog, call the preset service, report usage and publish busy or
 * editing messages.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Devices.Events;
using Panther.Core.Extensions;
using Panther.Core.MVVM;
using Panther.Core.Providers;
using Panther.Core.Services;
using Panther.Core.ViewModels.Dialogs;

namespace Panther.Core.ViewModels
{
    public class VWPStoryboardsViewModel : BasePageViewModel
    {
        /// <summary>
        /// Makes the reset-then-mark steps in UpdateStoryboardSelection run as one unit, since most
        /// handlers are subscribed without main-thread delivery.
        /// </summary>
        private readonly object _locker = new object();

        private bool _isBusy;
        private ObservableViewModelCollection<VWPStoryboardViewModel, Model.Storyboard> _storyboardViewModels;
        private ObservableCollection<Model.Storyboard> _storyboards;
        private VWPStoryboardViewModel _loadedStoryboardViewModel;
        private MvvmCross.Plugin.Messenger.MvxSubscriptionToken _isBusyChangedMesssageMessageToken;
        private MvvmCross.Plugin.Messenger.MvxSubscriptionToken _presetTakeToken;
        private MvvmCross.Plugin.Messenger.MvxSubscriptionToken _presetDeletedToken;
        private MvvmCross.Plugin.Messenger.MvxSubscriptionToken _presetSavedToken;
        private MvvmCross.Plugin.Messenger.MvxSubscriptionToken _stbdCurrentChangedToken;
        private MvvmCross.Plugin.Messenger.MvxSubscriptionToken _undoRedoCompleteToken;

        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                _isBusy = value;
                RaisePropertyChanged(() => IsBusy);
            }
        }

        [MvvmCross.IoC.MvxInject]
        public IPresetManagerProvider PresetManagerService { get; set; }

        [MvvmCross.IoC.MvxInject]
        public IWindowPresetAnalyserProvider WindowPresetAnalyserProvider { get; set; }

        public ObservableViewModelCollection<VWPStoryboardViewModel, Model.Storyboard> StoryboardViewModels
        {
            get => _storyboardViewModels;
            set
            {
                _storyboardViewModels = value;
                RaisePropertyChanged(() => StoryboardViewModels);
            }
        }

        public VWPStoryboardViewModel LoadedStoryboardViewModel
        {
            get => _loadedStoryboardViewModel;
            set
            {
                _loadedStoryboardViewModel = value;
                RaisePropertyChanged(() => LoadedStoryboardViewModel);
            }
        }

        public Model.Canvas Canvas { get; set; }

        public string UsageTrackingName { get; set; }

        /// <summary>
        /// Matches on the Canvas reference and skips storyboards with empty names, which
        /// AddNewAsync treats as free slots.
        /// </summary>
        private System.Collections.Generic.IEnumerable<Model.Storyboard> FilteredStoryboardsForCanvas()
            => PresetManagerService.Storyboards.Where(s => s.Canvas == Canvas && !string.IsNullOrEmpty(s.Name));

        /// <summary>
        /// Counts by canvas number and also counts NoCanvas storyboards. For example, 3 storyboards
        /// on canvas 1 plus 2 NoCanvas ones give 5, so with 3 listed entries CanAddNew is true.
        /// </summary>
        public int MaxPresets
            => PresetManagerService.Storyboards.Count(s => s.Canvas.Number == Canvas.Number || s.Canvas is Model.NoCanvas);

        /// <summary>
        /// Counts the wrappers, so it reflects the last Sync and not the service directly.
        /// </summary>
        public int NumberOfPresets
            => StoryboardViewModels.Count();

        public bool HasAnyPresets
            => NumberOfPresets > 0;

        public void Create(Model.Canvas canvas, string usageTrackingName)
        {
            _storyboards = new ObservableCollection<Model.Storyboard>();
            Canvas = canvas;
            // For example, "Main" becomes "VWP_Main", and commands then report events such as
            // "VWP_Main_AddNew".
            UsageTrackingName = $"VWP_{usageTrackingName}";

            // The wrapper collection follows _storyboards and builds each entry through
            // ObjectCreator from its storyboard model.
            StoryboardViewModels = new ObservableViewModelCollection<VWPStoryboardViewModel, Model.Storyboard>(_storyboards, s => ObjectCreator.CreateAndStart<VWPStoryboardViewModel>(s));
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
            // Re-syncs whenever the view appears, so the list picks up changes made while it was
            // hidden.
            SyncStoryboards();
        }

        public override void Start()
        {
            // Marks the canvas's current storyboard among whichever wrappers exist at this point,
            // before any messages are received.
            UpdateStoryboardSelection(Canvas.StbdCurrent);

            // Only the busy message is delivered on the main thread, because it drives IsBusy,
            // which the UI binds.
            _isBusyChangedMesssageMessageToken = Messenger?.SubscribeOnMainThread<IsBusyChangedMesssage>(DoIsBusy);
            _stbdCurrentChangedToken = Messenger?.Subscribe<Devices.Events.StbdCurrentChangedMessage>(OnStbdCurrentChanged);
            _presetTakeToken = Messenger?.Subscribe<Devices.Events.PresetTakeMessage>(DoPresetTake);
            _presetDeletedToken = Messenger?.Subscribe<Devices.Events.PresetDeletedMessage>(DoPresetDeleted);
            _presetSavedToken = Messenger?.Subscribe<Devices.Events.PresetSavedMessage>(DoPresetSaved);
            _undoRedoCompleteToken = Messenger?.Subscribe<Devices.UndoRedoCompleteMessage>(OnUndoRedoComplete);
        }

        protected override void OnDisposeManaged()
        {
            // Each token is released and cleared by reference, then the wrappers are disposed.
            Messenger?.UnsubscribeGuarded(ref _isBusyChangedMesssageMessageToken);
            Messenger?.UnsubscribeGuarded(ref _stbdCurrentChangedToken);
            Messenger?.UnsubscribeGuarded(ref _presetTakeToken);
            Messenger?.UnsubscribeGuarded(ref _presetDeletedToken);
            Messenger?.UnsubscribeGuarded(ref _presetSavedToken);
            Messenger?.UnsubscribeGuarded(ref _undoRedoCompleteToken);
            StoryboardViewModels.Dispose();
            StoryboardViewModels = null;
        }

        private void DoIsBusy(IsBusyChangedMesssage obj)
        {
            IsBusy = obj.IsBusy;
        }

        private void DoPresetTake(PresetTakeMessage obj)
        {
            // Messages for other canvases are ignored, here and in the saved, deleted and
            // current-changed handlers.
            if (obj.CanvasNumber != Canvas.Number)
                return;

            UpdateStoryboardSelection(obj.Number);
        }

        private void DoPresetDeleted(PresetDeletedMessage obj)
        {
            if (obj.CanvasNumber != Canvas.Number)
                return;

            SyncStoryboards();
        }

        private void DoPresetSaved(PresetSavedMessage obj)
        {
            if (obj.CanvasNumber != Canvas.Number)
                return;

            SyncStoryboards();
        }

        private void OnStbdCurrentChanged(Devices.Events.StbdCurrentChangedMessage obj)
        {
            if (obj.Canvas.Number != Canvas.Number)
                return;

            // Only storyboard 0 is handled. The entry marked 1 is captured first, because
            // UpdateStoryboardSelection(0) resets every entry to -1. That entry is then set to 0,
            // which sets it apart from the rest.
            if (obj.Storyboard == 0)
            {
                var takenPreset = StoryboardViewModels.FirstOrDefault(p => p.CurrentState == 1);
                UpdateStoryboardSelection(0);
                if (takenPreset != null)
                    takenPreset.CurrentState = 0;
            }
        }

        private void OnUndoRedoComplete(Devices.UndoRedoCompleteMessage obj)
        {
            SyncStoryboards();
        }

        public void UpdateStoryboardSelection(int storyboardNumber)
        {
            lock (_locker)
            {
                // All entries go to -1 before the match is marked 1. If no entry has the number,
                // LoadedStoryboardViewModel becomes null and nothing is marked.
                StoryboardViewModels?.ForEach(p => p.CurrentState = -1);
                LoadedStoryboardViewModel = StoryboardViewModels.FirstOrDefault(s => s.Storyboard.Number == storyboardNumber);
                if (LoadedStoryboardViewModel  !=  null)
                    LoadedStoryboardViewModel.CurrentState = 1;
            }
        }

        private void SyncStoryboards()
        {
            // After the collection is synced, the derived count and can-execute properties are
            // raised by hand, because nothing else notifies them when the list changes.
            StoryboardViewModels.Sync(FilteredStoryboardsForCanvas().ToList());
            RaisePropertyChanged(() => CanAddNew);
            RaisePropertyChanged(() => CanCopyPreset);
            RaisePropertyChanged(() => NumberOfPresets);
            RaisePropertyChanged(() => HasAnyPresets);
            RaisePropertyChanged(() => MaxPresets);
        }

        [WCCommand("AddNew", "CanAddNew")]
        public async Task AddNewAsync()
        {
            try
            {
                UsageReporting.ReportUsage($"{UsageTrackingName}_AddNew");

                // Free slots are configuration storyboards with empty names. The query is
                // re-evaluated by Any, First and Select. The first free slot becomes the default
                // number, and all free numbers are offered in the dialog.
                var availableStoryboards = ConfigurationService.Configuration.Storyboards.Where(s => string.IsNullOrEmpty(s.Name));
                if (!availableStoryboards.Any())
                    return;

                // The dialog view model is disposed when the method ends, after
                // CreateStoryboardAsync has finished.
                using var apvm = ObjectCreator.CreateAndStart<AddEditPresetDialogViewModel>(false);

                var storyboard = availableStoryboards.First();
                apvm.AvailableStorybordNumbers = availableStoryboards.Select(s => s.Number).ToArray();

                await CreateStoryboardAsync(apvm, storyboard, "AddNew", Enumerable.Empty<Model.Window>());
            }
            catch { }
        }

        public bool CanAddNew
        {
            get
            {
                return NumberOfPresets < MaxPresets;
            }
        }

        /// <summary>
        /// Shared by add and overwrite. It shows the dialog, saves with the chosen options and, on
        /// the auxiliary button, hands the saved entry over for editing.
        /// </summary>
        private async Task CreateStoryboardAsync(AddEditPresetDialogViewModel apvm, Model.Storyboard sb, string commandName, System.Collections.Generic.IEnumerable<Model.Window> undecidedWindows)
        {
            apvm.Number = sb.Number;
            // Tells the dialog how many canvas windows are selected, before it is shown.
            apvm.NumberOfCanvasSelectedWindows = Canvas.WindowList.Count(w => w.IsSelected);
            var result = await InteractionService.ShowContentDialogAsync(apvm);

            // Fetch the updated sb the user has changed the number to a different one!
            sb = ConfigurationService.Configuration.Storyboards.FirstOrDefault(s => s.Number == apvm.Number);

            // On cancel, the reported values come from the storyboard that was re-fetched by the
            // dialog's number.
            if (result == MessageDialogButtons.Negative)
            {
                UsageReporting.ReportUsage($"{UsageTrackingName}_{commandName}_Cancelled", $"{sb.Canvas} {sb.Number} {sb.Name} {sb.Duration}");
                return;
            }

            // Picks the windows to save: the selected ones if that option is set, or else all
            // canvas windows. With the auxiliary button and no selected-only option,
            // undecidedWindows is used instead, so AddNew then saves with an empty window set.
            var windows = apvm.IsSelectedWindowsOnly ? Canvas.WindowList.Where(w => w.IsSelected) : Canvas.WindowList;

            if (result == MessageDialogButtons.FirstAuxiliary && !apvm.IsSelectedWindowsOnly)
                windows = undecidedWindows.ToList();

            await PresetManagerService.SaveStoryboardAsync(sb, Canvas, apvm.Name, apvm.Duration, windows, apvm.IsLayoutOnly);

            // Expects the list to already hold a wrapper with the saved number. The dialog's
            // duration and layout-only values are copied onto its model before editing is
            // requested.
            if (result == MessageDialogButtons.FirstAuxiliary)
            {
                var svm = StoryboardViewModels.FirstOrDefault(s => s.Storyboard.Number == sb.Number);
                svm.Storyboard.Duration = apvm.Duration;
                svm.Storyboard.IsLayoutOnly = apvm.IsLayoutOnly;
                Messenger.Publish(new Preset.RequestEditingPresetMessage(this, svm));
                UsageReporting.ReportUsage(UsageTrackingName + $"_{commandName}_AddedWithEdit", $"{sb.Canvas} {sb.Number} {sb.Name} {sb.Duration}");
            }
            else
            {
                UsageReporting.ReportUsage(UsageTrackingName + $"_{commandName}_Added", $"{sb.Canvas} {sb.Number} {sb.Name} {sb.Duration}");
            }
        }

        [WCCommand("CopyPreset", "CanCopyPreset")]
        public async Task CopyPresetAsync(VWPStoryboardViewModel svm)
        {
            try
            {
                UsageReporting.ReportUsage($"{UsageTrackingName}_CopyPreset");
                // Collapses the entry's menu. Busy is published before the copy and always cleared
                // in finally, even when the copy throws and the exception is swallowed.
                svm.ShowMore = false;
                Messenger?.Publish(new IsBusyChangedMesssage(this, true));
                await PresetManagerService.CopyStoryboardAsync(svm.Storyboard);
            }
            catch
            {
            }
            finally
            {
                Messenger?.Publish(new IsBusyChangedMesssage(this, false));
            }
        }

        public bool CanCopyPreset
        {
            get
            {
                return NumberOfPresets < MaxPresets;
            }
        }

        [WCCommand("OverwritePreset", null)]
        public async Task OverwritePresetAsync(VWPStoryboardViewModel svm)
        {
            var sb = svm.Storyboard;

            try
            {
                UsageReporting.ReportUsage(UsageTrackingName + "_OverwritePreset");

                if (sb == null)
                    return;

                using var apvm = ObjectCreator.CreateAndStart<AddEditPresetDialogViewModel>(false);

                // Prefills the dialog with the stored values. For storyboard 4, the title reads
                // "Overwrite preset 4".
                apvm.Title = $"Overwrite preset {sb.Number}";
                apvm.Name = sb.Name;
                apvm.Duration = sb.Duration;
                apvm.IsLayoutOnly = sb.IsLayoutOnly;

                // The undecided windows are the distinct windows that the existing animations
                // target, so saving with edit keeps the same window set.
                await CreateStoryboardAsync(apvm, sb, "OverwritePreset", sb.Animations.Where(a => a.Value.TargetObject is Model.Window).Select(a => a.Value.TargetObject as Model.Window).Distinct());
            }
            catch { }
        }

        [WCCommand("EditPreset", null)]
        public async Task EditPresetdAsync(VWPStoryboardViewModel svm)
        {
            // Editing itself is left to whoever handles the message. With no await, the method
            // completes synchronously.
            Messenger.Publish(new Preset.RequestEditingPresetMessage(this, svm));
        }

        [WCCommand("FinishEditingPreset", null)]
        public async Task FinishEditingPresetAsync(VWPStoryboardViewModel svm)
        {
            // Passes false here, while DeleteStoryboardAsync passes true for the same message.
            Messenger.Publish(new Preset.RequestFinishEditingPresetMessage(this, svm, false));
        }

        [WCCommand("SelectWindows", null)]
        public async Task SelectWindowsAsync(VWPStoryboardViewModel svm)
        {
            var sb = svm.Storyboard;

            UsageReporting.ReportUsage(UsageTrackingName + "_SelectWindows", $"{sb.Canvas} {sb?.Number} {sb?.Name} {sb?.Duration}");
            svm.ShowMore = false;

            // Windows animated by the storyboard are selected and every other window on its canvas
            // is deselected. A refresh message then tells the editor that the selection changed.
            var storyboardWindows = sb.Animations.Where(a => a.Value.TargetObject is Model.Window).Select(a => a.Value.TargetObject as Model.Window).Distinct().ToList();
            var noneStoryboardWindows = sb.Canvas.WindowList.Except(storyboardWindows).ToList();

            storyboardWindows.ForEach(w => w.IsSelected = true);
            noneStoryboardWindows.ForEach(w => w.IsSelected = false);

            Messenger.Publish(new EditorItemSelectionChangingMessage(this, SelectionChangedAction.Refresh, null, null));
        }

        [WCCommand("Load", null)]
        public async Task TakeAsync(VWPStoryboardViewModel svm)
        {
            var storyboard = svm.Storyboard;

            UsageReporting.ReportUsage(UsageTrackingName + "_SelectPreset", $"{storyboard.Canvas} {storyboard?.Number} {storyboard?.Name} {storyboard?.Duration}");
            try
            {
                // If TakeRequiredAsync returns true, the take stops here. The callback given to it
                // takes the configuration.
                if (await PresetManagerService.TakeRequiredAsync(async () => { await PresetManagerService.TakeConfiguration(); }))
                    return;

                // NeedsSending is checked twice: keyframe properties are reverted first, and the
                // configuration is taken only if sending is still needed before the storyboard
                // itself is taken.
                if (DeviceManagerService.DeviceContext.Device.NeedsSending)
                    PresetManagerService.RevertStoryboardKeyframeProperties(storyboard);

                if (DeviceManagerService.DeviceContext.Device.NeedsSending)
                    await PresetManagerService.TakeConfiguration();

                await PresetManagerService.TakeStoryboardAsync(storyboard);
                UsageReporting.ReportUsage(UsageTrackingName + "_SelectPreset_Loaded", $"{storyboard.Canvas} {storyboard?.Number} {storyboard?.Name} {storyboard?.Duration}");
            }
            catch { }
        }

        [WCCommand("LocalLoad", null)]
        public async Task LocalTakeAsync(VWPStoryboardViewModel svm)
        {
            var storyboard = svm.Storyboard;

            UsageReporting.ReportUsage(UsageTrackingName + "_LocalLoadPreest", $"{storyboard.Canvas} {storyboard?.Number} {storyboard?.Name} {storyboard?.Duration}");
            // Runs the local take with none of the configuration checks that TakeAsync makes.
            await PresetManagerService.LocalTakeStoryboardAsync(storyboard);
            UsageReporting.ReportUsage(UsageTrackingName + "_LocalLoadPreest_Loaded", $"{storyboard.Canvas} {storyboard?.Number} {storyboard?.Name} {storyboard?.Duration}");
        }

        [WCCommand("Delete", null)]
        public async Task DeleteStoryboardAsync(VWPStoryboardViewModel svm)
        {
            var storyboard = svm.Storyboard;

            UsageReporting.ReportUsage($"{UsageTrackingName}_DeletePreset", $"{storyboard.Canvas} {storyboard.Number} {storyboard.Name} {storyboard.Duration}");
            try
            {
                svm.ShowMore = false;
                // A storyboard being edited gets a finish-editing request, with true, before it is
                // deleted.
                if (storyboard.IsEditing)
                    Messenger.Publish(new Preset.RequestFinishEditingPresetMessage(this, svm, true));

                Messenger?.Publish(new IsBusyChangedMesssage(this, true));

                await PresetManagerService.DeleteStoryboard(storyboard);

                UsageReporting.ReportUsage(UsageTrackingName + "_DeletePreset_Deleted", $"{storyboard.Canvas} {storyboard.Number} {storyboard.Name} {storyboard.Duration}");

                // Only the command flags are raised here. The list itself is re-synced when a
                // PresetDeletedMessage for this canvas arrives.
                RaisePropertyChanged(() => CanAddNew);
                RaisePropertyChanged(() => CanCopyPreset);
            }
            catch { }
            finally
            {
                Messenger?.Publish(new IsBusyChangedMesssage(this, false));
            }
        }

        [WCCommand("RenamePreset", null)]
        public async Task RenameStoryboardAsync(VWPStoryboardViewModel svm)
        {
            var sb = svm.Storyboard;

            try
            {
                UsageReporting.ReportUsage(UsageTrackingName + "_RenamePreset", $"{sb.Canvas} {sb.Number} {sb.Name} {sb.Duration} {sb.IsLayoutOnly}");
                svm.ShowMore = false;

                if (sb == null)
                    return;

                // The dialog is created with true, unlike add and overwrite, and only the name and
                // duration are prefilled.
                using var apvm = ObjectCreator.CreateAndStart<AddEditPresetDialogViewModel>(true);

                apvm.Name = sb.Name;
                apvm.Duration = sb.Duration;

                var result = await InteractionService.ShowContentDialogAsync(apvm);

                // Only the affirmative button updates the storyboard. Any other result is reported
                // as cancelled.
                if (result == MessageDialogButtons.Affirmative)
                {
                    // Busy is set only on this path, but finally always publishes false.
                    Messenger?.Publish(new IsBusyChangedMesssage(this, true));
                    await PresetManagerService.UpdateStoryboardAsync(sb, apvm.Name, apvm.Duration);
                    UsageReporting.ReportUsage(UsageTrackingName + "_RenamePreset_Edited", $"{sb.Canvas} {sb.Number} {sb.Name} {sb.Duration} {sb.IsLayoutOnly}");
                    return;
                }

                UsageReporting.ReportUsage(UsageTrackingName + "_RenamePreset_Cancelled", $"{sb.Canvas} {sb.Number} {sb.Name} {sb.Duration} {sb.IsLayoutOnly}");
            }
            catch { }
            finally
            {
                Messenger?.Publish(new IsBusyChangedMesssage(this, false));
            }
        }

        [WCCommand("AddNewWindowsToStoryboards", null)]
        public async Task AddNewWindowsToStoryboardsAsync()
        {
            try
            {
                UsageReporting.ReportUsage(UsageTrackingName + "_AddNewWindowsToStoryboards", $"{Canvas.Number}");
                // Applies the analyser to the canvas, then runs the analysis again on it
                // afterwards.
                await WindowPresetAnalyserProvider.ApplyAsync(Canvas);
                WindowPresetAnalyserProvider.Analyse(Canvas);
                UsageReporting.ReportUsage(UsageTrackingName + "_AddNewWindowsToStoryboards_Done", $"{Canvas.Number}");
            }
            catch { }
        }

        [WCCommand("ToggleShowMore", null)]
        public void ToggleShowMore(VWPStoryboardViewModel svm)
        {
            UsageReporting.ReportUsage(UsageTrackingName + "_ToggleShowMore");
            // Only opens the menu. Copy, select, delete and rename each set ShowMore back to
            // false.
            svm.ShowMore = true;
        }
    }
}
