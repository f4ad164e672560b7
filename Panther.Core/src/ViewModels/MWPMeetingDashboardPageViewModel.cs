/*
 * Runs a meeting dashboard page that creates six child view models in Start and tracks an editing
 * toggle whose label follows its value. On entry it turns off undo capture, may ask the user to
 * allow a full synchronisation, then sets the device to immediate execution mode and pushes the
 * configuration; declining the prompt or a failed push returns to the home page. On exit it
 * unsubscribes from device changes, disposes the children and sets the device back to synchronised
 * mode. Two commands save the configuration to a local file or store the live configuration, lobby
 * resources and front panel on the device.
 */
using MvvmCross.IoC;
using MvvmCross.ViewModels;
using Panther.Core.Extensions;
using Panther.Core.Providers;
using Panther.Core.ViewModels.Dashboard;
using Panther.Core.ViewModels.Dialogs;
using Panther.Core.ViewModels.MWP.Dashboard;
using System;
using System.ComponentModel;
using System.Threading.Tasks;

namespace Panther.Core.ViewModels
{
    /// <summary>
    /// Page to show the meeting dashboard
    /// </summary>
    public class MWPMeetingDashboardPageViewModel : BasePageViewModel, IDashboardPageViewModel
    {
        [MvxInject]
        public Providers.IMWPMeetingService MeetingService { get; set; }

        public MWPMeetingLobbysViewModel LobbysViewModel { get; private set; }

        public MWPMeetingStoryboardsViewModel StoryBoardsViewModel { get; private set; }

        public MWPMeetingPropertiesViewModel PropertiesViewModel { get; private set; }

        public MWPMeetingWindowsViewModel WindowsViewModel { get; private set; }

        public MWPOutputsViewModel OutputsViewModel { get; private set; }
        public Dashboard.MWPMeetingLabelsViewModel LabelsViewModel { get; private set; }
        public bool _isAllowEditing = false;
        /// <summary>
        /// The setter raises no check for an unchanged value, so assigning the same value still
        /// raises both notifications.
        /// </summary>
        public bool IsAllowEditing
        {
            get => _isAllowEditing;
            set
            {
                _isAllowEditing = value;
                RaisePropertyChanged(() => IsAllowEditing);
                // AllowEditingMessage is derived from IsAllowEditing and has no setter, so it must
                // be raised here for bindings to update.
                RaisePropertyChanged(() => AllowEditingMessage);

            }
        }

        /// <summary>
        /// Example: false gives Allow editing, true gives Finish editing.
        /// </summary>
        public string AllowEditingMessage => IsAllowEditing == false ? "Allow editing" : "Finish editing";

        public override void Start()
        {
            LobbysViewModel = ObjectCreator.CreateAndStart<MWPMeetingLobbysViewModel>();
            // Only the storyboards child receives an argument, the canvas selected when Start
            // runs.
            StoryBoardsViewModel = ObjectCreator.CreateAndStart<MWPMeetingStoryboardsViewModel>(new { Canvas = ConfigurationService.Configuration.SelectionState.SelectedCanvas });
            PropertiesViewModel = ObjectCreator.CreateAndStart<MWPMeetingPropertiesViewModel>();
            WindowsViewModel = ObjectCreator.CreateAndStart<MWPMeetingWindowsViewModel>();
            OutputsViewModel = ObjectCreator.CreateAndStart<MWPOutputsViewModel>();
            LabelsViewModel = ObjectCreator.CreateAndStart<MWPMeetingLabelsViewModel>();
        }

        protected override void OnNavigatingTo()
        {
            base.OnNavigatingTo();
            DeviceManagerService.DeviceContext.PropertyChanged += DeviceContext_PropertyChanged;

            // Undo capture is switched off on entry; nothing in this class switches it back on.
            ConfigurationService.Configuration.IsCapturingUndoHistory = false;

            // Not awaited, so the prompt and push continue after navigation proceeds; their errors
            // are handled inside EnableImmediateModeAsync and TakeAsync.
            EnableImmediateModeAsync().Forget();
        }

        protected override void OnNavigatingFrom()
        {
            // Removed before the children are disposed, so no device change refreshes the page
            // while they are being set to null.
            DeviceManagerService.DeviceContext.PropertyChanged -= DeviceContext_PropertyChanged;

            // Start must have run first, since each of the six children is dereferenced without a
            // null check; each is nulled after disposal so the page holds no disposed instance.
            LobbysViewModel.Dispose(); LobbysViewModel = null;
            StoryBoardsViewModel.Dispose(); StoryBoardsViewModel = null;
            PropertiesViewModel.Dispose(); PropertiesViewModel = null;
            WindowsViewModel.Dispose(); WindowsViewModel = null;
            OutputsViewModel.Dispose(); OutputsViewModel = null;
            LabelsViewModel.Dispose(); LabelsViewModel = null;

            DisableImmediateModeAsync().Forget();
        }

        private void DeviceContext_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Every device-context change, whatever its name, refreshes all bound properties,
            // including CanExecuteSaveLiveConfig.
            RaiseAllPropertiesChanged();
        }

        public async Task EnableImmediateModeAsync()
        {
            try
            {
                // A declined prompt throws OperationCanceledException here, so the immediate-mode
                // switch and the push are both skipped and the catch navigates home.
                await CheckFullSyncRequiredAsync();

                DeviceManagerService.DeviceContext.Device.ChangeExecutionMode = Devices.ChangeExecutionMode.Immediate;

                // TakeAsync catches every exception itself, so a failed push is handled there
                // rather than in the catch below.
                await TakeAsync();
            }
            catch (OperationCanceledException)
            {
                await NavigationService.Navigate<HomePageViewModel>();
            }
        }

        public Task DisableImmediateModeAsync()
        {
            // Set synchronously; the task returned is already complete, so callers that do not
            // await it lose nothing.
            DeviceManagerService.DeviceContext.Device.ChangeExecutionMode = Devices.ChangeExecutionMode.Synchronised;

            return Task.FromResult(default(object));
        }

        private async Task CheckFullSyncRequiredAsync()
        {
            // The prompt is shown only when the connection is open and the mode is SyncAll.
            // Example: an open connection in any other synchronisation mode continues without
            // asking.
            if (DeviceManagerService.DeviceContext.Device.Connection.State == Networking.ConnectionState.Open && DeviceManagerService.DeviceContext.Device.SynchronizationMode == Devices.SynchronizationMode.SyncAll)
            {
                var result = await InteractionService.ShowContentDialogAsync(
                    $"Full Synchronization Required!",
                    $"Before we can continue we need to\nsynchronize the active configuration with your device.",
                    MessageDialogOptions.AffirmativeAndNegative,
                    new DialogSettings { AffirmativeButtonText = $"Yes, send configuration now", NegativeButtonText = "No, not yet" });

                // Any result other than Affirmative counts as declining.
                if (result != MessageDialogButtons.Affirmative)
                    throw new OperationCanceledException();
            }
        }
        /// <summary>
        /// Push errors are shown to the user and lead back to the home page, as a declined prompt does.
        /// The using block disposes the progress dialog either way.
        /// </summary>
        async Task TakeAsync()
        {
            try
            {
                using (var progress = ObjectCreator.CreateAndStart<ProgressDialogViewModel>())
                {
                    progress.Title = "Sending Configuration";
                    progress.Message = "Please wait while we send\nthe configuration to your device";

                    InteractionService.ShowProgressDialog(progress);

                    // Awaited inside the using block so the progress dialog stays up for the whole
                    // push and is disposed once it ends or throws.
                    await DeviceManagerService.DeviceContext.State.PushAsync();
                }
            }
            catch (Exception ex)
            {
                // The exception message follows the fixed text after a blank line; the user is
                // then sent to the home page.
                await InteractionService.ShowContentDialogAsync("Sending Configuration", $"We were unable to send the configuration to your device.\n\n" + ex.Message,
                    MessageDialogOptions.Affirmative,
                    new DialogSettings { AffirmativeButtonText = "Dismiss" });
                await NavigationService.Navigate<HomePageViewModel>();
            }
        }
        [WCCommand(nameof(SaveConfiguration))]
        public async Task SaveConfiguration()
        {
            UsageReporting.ReportUsage($"MWP_Dashboard_SaveConfiguration");
            var configuration = ConfigurationService.Configuration;

            var filename = configuration.FileName;
            var extension = ProductService.Product.FileExtension;

            // Example: with an empty FileName, a Name of Room and an extension of cfg, the dialog
            // starts from Room.cfg.
            if (string.IsNullOrEmpty(filename))
                filename = $"{configuration.Name}.{extension}";

            // filename is passed by ref and may be replaced by the user's choice; a false result
            // ends the command with nothing changed.
            if (InteractionService.TrySelectSingleFileSave(ref filename, "", "Select file name to locally save the configuration.", $"Configuration (*.{extension})|*.{extension}"))
            {
                // The configuration takes the chosen file and name before the save runs, so they
                // stay changed even when saving fails.
                configuration.FileName = filename;
                var name = MvvmCross.Mvx.IoCProvider.Resolve<Stores.IO.IFileStore>().FileName(filename);
                // An empty name from the file store leaves Name as it was.
                configuration.Name = string.IsNullOrEmpty(name) ? configuration.Name : name;

                try
                {
                    using (var progress = ObjectCreator.CreateAndStart<ProgressDialogViewModel>())
                    {
                        progress.Title = "Save Configuration";
                        progress.Message = "Please wait while we save your\nconfiguration to a local file.";
                        progress.Status = "Saving...";

                        InteractionService.ShowProgressDialog(progress);

                        await ConfigurationService.SaveAsync(filename);

                        // Runs only after SaveAsync returns, so a failed save adds no recent-files
                        // entry.
                        Application.ApplicationSettings.RecentFiles.Add(new Model.RecentConfiguration(configuration.SystemSettings.ModelName, configuration.Name, filename, DateTime.Now));
                        Application.Save();

                        UsageReporting.ReportUsage($"MWP_Dashboard_SaveConfiguration_Saved", filename);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from the save or the settings update is shown, then reported
                    // with the filename and message in quotes; it is not rethrown.
                    await InteractionService.ShowContentDialogAsync("Save Configuration", $"We were unable to save the file.\n\n" + ex.Message + "\n\nPlease correct the problem and try again or save as another filename.",
                        MessageDialogOptions.Affirmative,
                        new DialogSettings { AffirmativeButtonText = "Dismiss" });
                    UsageReporting.ReportUsage($"MWP_Dashboard_SaveConfiguration_Saved_Failed", $"\"{filename}\", \"{ex.Message}\"");
                }
            }
        }
        [WCCommand(nameof(SaveLiveConfig), nameof(CanExecuteSaveLiveConfig))]
        public async Task SaveLiveConfig()
        {
            UsageReporting.ReportUsage($"MWP_Dashboard_SaveLiveConfig");
            try
            {
                // The prompt is inside the try, so an error while showing it is reported like a
                // save error.
                var result = await InteractionService.ShowContentDialogAsync(
                $"Save Live Configuration on your device",
                $"You are about to replace the currently saved configuration.\n\nNOTE: Saving will allow us to reload your configuration when the device starts up.\n\nDo you want to continue and save the live configuration?",
                MessageDialogOptions.AffirmativeAndNegative,
                new DialogSettings { AffirmativeButtonText = $"Yes, save live configuration", NegativeButtonText = "No, not yet" });

                if (result == MessageDialogButtons.Affirmative)
                {
                    using (var progress = ObjectCreator.CreateAndStart<ProgressDialogViewModel>())
                    {
                        progress.Title = "Saving the Live Configuration";
                        progress.Message = "Please wait while we save the live configuration\non your device.";
                        progress.Status = "Saving...";

                        InteractionService.ShowProgressDialog(progress);

                        // The three device saves run strictly in sequence; a failure in one skips
                        // the rest and the Finished report, and is shown by the catch.
                        await DeviceManagerService.DeviceContext.State.SaveLiveConfigAsync();
                        await DeviceManagerService.DeviceContext.State.SaveResourcesAsync();
                        await DeviceManagerService.DeviceContext.State.SaveFrontPanelAsync();
                    }
                    UsageReporting.ReportUsage($"MWP_Dashboard_SaveLiveConfig_Finished");
                }
                else
                    UsageReporting.ReportUsage($"MWP_Dashboard_SaveLiveConfig_Cancelled");
            }
            catch (Exception ex)
            {
                await InteractionService.ShowContentDialogAsync("Saving the Live Configuration", $"We were unable to save the live configuration on your device.\n\n" + ex.Message,
                    MessageDialogOptions.Affirmative,
                    new DialogSettings { AffirmativeButtonText = "Dismiss" });
            }
        }

        /// <summary>
        /// Evaluated on each read; refreshed for bindings through the device-context handler that
        /// re-raises all properties.
        /// </summary>
        public bool CanExecuteSaveLiveConfig => DeviceManagerService.DeviceContext.State.CanSaveLiveConfigAsync;

    }
}
