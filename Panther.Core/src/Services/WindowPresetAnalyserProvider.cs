/*
 * Runs a missing-windows-in-storyboard analysis over the device configuration and keeps it current
 * by reacting to messenger events while enabled. Construction stores the services and subscribes
 * only to configuration-load messages. Turning AnalyzerEnabled on subscribes to window, preset and
 * undo/redo messages; turning it off unsubscribes them and clears all flags. Each event builds a
 * fresh MissingWindowsInStoryboardAnalyzer for the relevant configuration, canvas or storyboard.
 * ApplyAsync asks the user, applies the analyzer's changes on a background task under a progress
 * dialog, then saves that canvas's changed storyboards inside a batch-update scope.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.IoC;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Devices;
using Panther.Core.Devices.Events;
using Panther.Core.Devices.Fixers;
using Panther.Core.Model;
using Panther.Core.MVVM;
using Panther.Core.Providers;
using Panther.Core.ViewModels.Dialogs;
using Canvas = Panther.Core.Model.Canvas;

namespace Panther.Core.Services;

public class WindowPresetAnalyserProvider : ObservableObject, IWindowPresetAnalyserProvider
{
    /// <summary>
    /// Set once at construction and released only by CleanUp, independent of AnalyzerEnabled.
    /// </summary>
    MvxSubscriptionToken _configurationLoadCompletedMessageToken;
    /// <summary>
    /// This token and the six below are set together by EnableAsync and released together by
    /// Disable; with no messenger they stay null.
    /// </summary>
    MvxSubscriptionToken _windowAddedToken;
    MvxSubscriptionToken _windowRemovedToken;
    MvxSubscriptionToken _presetTakeToken;
    MvxSubscriptionToken _presetLocalLoadToken;
    MvxSubscriptionToken _presetSavedToken;
    MvxSubscriptionToken _presetDeletedToken;
    MvxSubscriptionToken _undoRedoCompleteToken;

    [MvxInject]
    public IConfigurationService ConfigurationService { get; set; }

    [MvxInject]
    public IPresetManagerProvider PresetManager { get; set; }

    [MvxInject]
    public IMvxMessenger Messenger { get; set; }

    [MvxInject]
    public IInteractionService InteractionService { get; set; }

    /// <summary>
    /// Backing field for AnalyzerEnabled; Reenable writes it directly, which bypasses the setter's
    /// prompting path.
    /// </summary>
    private bool _analyzerEnabled;

    /// <summary>
    /// Reads the configuration's live collection on every access, so number lookups see storyboards
    /// added after construction.
    /// </summary>
    public ObservableCollection<Storyboard> Storyboards
    {
        get { return ConfigurationService.Configuration.Storyboards; }
    }

    public bool ShowDontShowAddWindowInformationDialog { get; set; } = true;

    /// <summary>
    /// Initialise runs last so the messenger is already assigned when it subscribes.
    /// </summary>
    public WindowPresetAnalyserProvider(IConfigurationService configurationService, IPresetManagerProvider presetManagerProvider, IMvxMessenger messenger, IInteractionService interactionService)
    {
        ConfigurationService = configurationService;
        PresetManager = presetManagerProvider;
        Messenger = messenger;
        InteractionService = interactionService;

        Initialise();
    }

    public void Initialise()
    {
        _configurationLoadCompletedMessageToken = Messenger?.Subscribe<ConfigurationLoadCompletedMessage>(OnConfigurationLoadCompleted);
    }

    public void CleanUp()
    {
        Messenger?.UnsubscribeGuarded(ref _configurationLoadCompletedMessageToken);

        // Going through the property rather than the field runs Disable, but only if the analyzer
        // was on.
        AnalyzerEnabled = false;
    }

    private async void OnConfigurationLoadCompleted(ConfigurationLoadCompletedMessage obj)
    {
        // Set dialog flag back to true in case user toggled off and back on.
        ShowDontShowAddWindowInformationDialog = true;
    }

    private void OnWindowRemoved(WindowRemovedMessage obj)
    {
        // The analysis result is ignored here; only its side effects on the canvas matter.
        Analyse(obj.Canvas);
    }

    private async void OnWindowAdded(WindowAddingMessage obj)
    {
        // This runs before the window is actually added, so just pass the canvas
        if (Analyse(obj.Window.Canvas) && ShowDontShowAddWindowInformationDialog)
        {
            using var vm = ObjectCreator.CreateAndStart<MissingPresetWindowsAddWindowDialogViewModel>();
            await InteractionService.ShowContentDialogAsync(vm);
            // Copies the dialog's choice back, so once it is false later adds analyse silently
            // until a configuration load sets it to true again.
            ShowDontShowAddWindowInformationDialog = vm.ShowDontShowAddWindowInformationDialog;
        }
    }

    private void OnPresetTake(PresetTakeMessage obj)
    {
        // An unknown storyboard number is ignored inside Analyse(int).
        Analyse(obj.Number);
    }

    private void OnPresetLocalLoad(PresetLocalLoadMessage obj)
    {
        Analyse(obj.Number);
    }

    private void OnPresetDeleted(PresetDeletedMessage obj)
    {
        // Deleted presets aren't storyboards, so analyze the canvas
        var canvas = ConfigurationService.Configuration.Canvases.FirstOrDefault(c => c.Number == obj.CanvasNumber);
        // A deletion for a canvas number not in the configuration is ignored.
        if (canvas == null)
        {
            return;
        }

        Analyse(canvas);
    }

    private void OnPresetSaved(PresetSavedMessage obj)
    {
        var storyboard = Storyboards.FirstOrDefault(p => p.Number == obj.Number);
        if (storyboard == null)
        {
            return;
        }

        // Analyze based on canvas not storyboard
        Analyse(storyboard.Canvas);

        // Clear out windows flag
        var analyzer = new MissingWindowsInStoryboardAnalyzer(storyboard.Configuration, PresetManager);
        // This runs after the canvas analysis, so on a save it is the last change made to the
        // canvas's windows flag.
        analyzer.ClearWindowsFlag(storyboard.Canvas);
    }

    private void OnUndoRedoComplete(UndoRedoCompleteMessage obj)
    {
        // Only undo/redo sent by a DeviceConfiguration triggers a full re-analysis; other senders
        // are ignored.
        if (obj.Sender is DeviceConfiguration dc)
        {
            Analyse(dc);
        }
    }

    /// <summary>
    /// Enable analyzer without showing the prompt
    /// </summary>
    public void Reenable()
    {
        _analyzerEnabled = true;
        // The discard starts EnableAsync without awaiting it; with showPrompt false it subscribes
        // and analyses without any dialog.
        _ = EnableAsync(ConfigurationService.Configuration, false);
        RaiseAllPropertiesChanged();
    }

    /// <summary>
    /// Subscriptions come first, then a whole-configuration analysis; the load dialog appears only
    /// if that analysis returns true and showPrompt is set.
    /// </summary>
    private async Task EnableAsync(DeviceConfiguration configuration, bool showPrompt = true)
    {
        _windowAddedToken = Messenger?.Subscribe<WindowAddingMessage>(OnWindowAdded);
        _windowRemovedToken = Messenger?.Subscribe<WindowRemovedMessage>(OnWindowRemoved);
        _presetTakeToken = Messenger?.Subscribe<PresetTakeMessage>(OnPresetTake);
        _presetLocalLoadToken = Messenger?.Subscribe<PresetLocalLoadMessage>(OnPresetLocalLoad);
        _presetSavedToken = Messenger?.Subscribe<PresetSavedMessage>(OnPresetSaved);
        _presetDeletedToken = Messenger?.Subscribe<PresetDeletedMessage>(OnPresetDeleted);
        _undoRedoCompleteToken = Messenger?.Subscribe<UndoRedoCompleteMessage>(OnUndoRedoComplete);

        if (Analyse(configuration) && showPrompt)
        {
            await InteractionService.ShowContentDialogAsync(ObjectCreator.CreateAndStart<MissingPresetWindowsConfigLoadedDialogViewModel>());
        }
    }

    private void Disable(DeviceConfiguration configuration)
    {
        Messenger?.UnsubscribeGuarded(ref _windowAddedToken);
        Messenger?.UnsubscribeGuarded(ref _windowRemovedToken);
        Messenger?.UnsubscribeGuarded(ref _presetTakeToken);
        Messenger?.UnsubscribeGuarded(ref _presetLocalLoadToken);
        Messenger?.UnsubscribeGuarded(ref _presetSavedToken);
        Messenger?.UnsubscribeGuarded(ref _presetDeletedToken);
        Messenger?.UnsubscribeGuarded(ref _undoRedoCompleteToken);

        // Flags are cleared only after every subscription is gone, so a disabled analyzer leaves
        // no flags behind.
        var analyzer = new MissingWindowsInStoryboardAnalyzer(configuration, PresetManager);
        analyzer.ClearAllFlags();
    }

    public bool AnalyzerEnabled
    {
        get
        {
            return _analyzerEnabled;
        }
        set
        {
            // Enable or Disable runs only when the value actually changes, so assigning the
            // current value again does not resubscribe or clear.
            if (SetProperty(ref _analyzerEnabled, value))
            {
                if (value)
                {
                    // Not awaited, so the setter returns before any load prompt is shown or
                    // closed.
                    _ = EnableAsync(ConfigurationService.Configuration);
                }
                else
                {
                    Disable(ConfigurationService.Configuration);
                }
            }
        }
    }

    private bool Analyse(DeviceConfiguration configuration)
    {
        // Each overload builds a new analyzer, so no analyzer state carries over between calls.
        var analyzer = new MissingWindowsInStoryboardAnalyzer(configuration, PresetManager);
        return analyzer.Analyze();
    }

    public bool Analyse(Canvas canvas)
    {
        var analyzer = new MissingWindowsInStoryboardAnalyzer(canvas.Configuration, PresetManager);
        return analyzer.Analyze(canvas);
    }

    private bool Analyse(int storyboardNumber)
    {
        // Returns false for a number with no storyboard.
        var storyboard = Storyboards.FirstOrDefault(p => p.Number == storyboardNumber);
        if (storyboard == null)
        {
            return false;
        }

        var analyzer = new MissingWindowsInStoryboardAnalyzer(storyboard.Configuration, PresetManager);
        // The canvas's windows flag is cleared before this storyboard is analysed.
        analyzer.ClearWindowsFlag(storyboard.Canvas);

        return analyzer.Analyze(storyboard);
    }

    public async Task ApplyAsync(Panther.Core.Model.Canvas canvas)
    {
        using var vm = ObjectCreator.CreateAndStart<MissingPresetWindowsBulkUpdateDialogViewModel>();
        var result = await InteractionService.ShowContentDialogAsync(vm);

        // Any result other than Affirmative returns without touching the configuration.
        if (result == MessageDialogButtons.Affirmative)
        {
            // Begin and end enclose the whole bulk update, so preset edits and the follow-up
            // storyboard saves land in one batch; the try/finally below keeps a failed save from
            // skipping EndBatchUpdates.
            canvas.Configuration.BeginBatchUpdates(); // Batch these changes that could also require saving (clean window) changes to the preset

            using (var progress = ObjectCreator.CreateAndStart<ProgressDialogViewModel>())
            {
                progress.Title = "Updating Presets";
                progress.Message = "Please wait while your presets are updated...";

                InteractionService.ShowProgressDialog(progress);

                // Apply runs on a thread-pool thread while the progress dialog is shown; the
                // dialog is disposed only after that task completes.
                await Task.Run(() =>
                {
                    var analyzer = new MissingWindowsInStoryboardAnalyzer(canvas.Configuration, PresetManager);
                    analyzer.Apply(canvas);
                });
            }

            try
            {
                // Make sure storyboards are saved when we're saving the preset changes.
                Mvx.IoCProvider.Resolve<IConsoleMessageService>().StartIntensiveUpdates();

                // Only storyboards on this canvas that report changes are saved, in a single call;
                // for example, with three storyboards on the canvas and one changed, the list
                // holds one.
                var storyboardsToSave = canvas.Configuration.Storyboards.Where(s => s.Canvas == canvas && s.HasChanges()).ToList();
                await PresetManager.PutStoryboardAsync(storyboardsToSave);
            }
            finally
            {
                // EndIntensiveUpdates sits in the finally, so an exception from
                // PutStoryboardAsync still ends intensive updates and then reaches the caller.
                Mvx.IoCProvider.Resolve<IConsoleMessageService>().EndIntensiveUpdates();

                canvas.Configuration.EndBatchUpdates();
            }
        }
    }
}
