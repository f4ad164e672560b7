/*
 * Runs a dashboard page that creates four child view models in Start, switches the connected
 * device to immediate execution mode on entry and back to synchronised mode on exit. Entry may
 * first ask the user to allow a full synchronisation; declining, or a failed push, sends the user
 * back to the home page. While the page is shown, each device-context property change re-raises
 * all of this page's properties, which keeps bindings such as CanExecuteSaveLiveConfig current.
 * Two commands save the configuration to a local file or store the live configuration on the
 * device, each behind a progress dialog.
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
	/// Page to show the studio dashboard
	/// </summary>
	public class MWPDashboardPageViewModel : BasePageViewModel, IDashboardPageViewModel
    {
        [MvxInject]
        public IPresetProvider PresetProvider { get; set; }

        public MWPStoryboardsViewModel StoryBoardsViewModel { get; private set; }

        public MWPPropertiesViewModel PropertiesViewModel { get; private set; }
        
		public MWPRegionsViewModel RegionsViewModel { get; private set; }
        
		public MWPOutputsViewModel OutputsViewModel { get; private set; }
        

        public override void Start()
        {
            // The storyboards child is given the canvas selected at the moment Start runs, wrapped
            // in an anonymous object; the other children take no arguments.
            StoryBoardsViewModel = ObjectCreator.CreateAndStart<MWPStoryboardsViewModel>(new { Canvas = ConfigurationService.Configuration.SelectionState.SelectedCanvas });
            PropertiesViewModel = ObjectCreator.CreateAndStart<MWPPropertiesViewModel>();
			RegionsViewModel = ObjectCreator.CreateAndStart<MWPRegionsViewModel>();
			OutputsViewModel = ObjectCreator.CreateAndStart<MWPOutputsViewModel>();
        }

        protected override void OnNavigatingTo()
        {
            base.OnNavigatingTo();
            // Paired with the removal in OnNavigatingFrom, so the handler only fires while the
            // page is shown.
            DeviceManagerService.DeviceContext.PropertyChanged += DeviceContext_PropertyChanged;

            ConfigurationService.Configuration.IsCapturingUndoHistory = false;
            
            // Not awaited, so navigation carries on while the prompt and push run; their errors
            // are handled inside EnableImmediateModeAsync and TakeAsync.
            EnableImmediateModeAsync().Forget();
        }

        protected override void OnNavigatingFrom()
        {
            DeviceManagerService.DeviceContext.PropertyChanged -= DeviceContext_PropertyChanged;

            // Start must have run before the page is left, because each child is dereferenced
            // without a null check.
            StoryBoardsViewModel.Dispose(); StoryBoardsViewModel = null;
            PropertiesViewModel.Dispose(); PropertiesViewModel = null;
			RegionsViewModel.Dispose(); RegionsViewModel = null;
			OutputsViewModel.Dispose(); OutputsViewModel = null;
            
            // The mode change happens synchronously; the returned task is already complete.
            DisableImmediateModeAsync().Forget();
        }

        private void DeviceContext_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // e.PropertyName is not inspected, so any device-context change refreshes every bound
            // property of the page.
            RaiseAllPropertiesChanged();
        }

        public async Task EnableImmediateModeAsync()
        {
            try
            {
                // The prompt comes first: a declined prompt throws OperationCanceledException,
                // which skips both the mode change and the push. With a closed connection or a
                // mode other than SyncAll, no prompt is shown and execution continues straight on.
                await CheckFullSyncRequiredAsync();

                // Set before the push, so the push runs with the device already in immediate mode.
                DeviceManagerService.DeviceContext.Device.ChangeExecutionMode = Devices.ChangeExecutionMode.Immediate;

                await TakeAsync();
            }
            catch (OperationCanceledException)
            {
                // TakeAsync catches its own push errors, so this branch is reached when the prompt
                // is declined.
                await NavigationService.Navigate<HomePageViewModel>();
            }
        }

        public Task DisableImmediateModeAsync()
        {
            DeviceManagerService.DeviceContext.Device.ChangeExecutionMode = Devices.ChangeExecutionMode.Synchronised;

            return Task.FromResult(default(object));
        }

        private async Task CheckFullSyncRequiredAsync()
        {
            if(DeviceManagerService.DeviceContext.Device.Connection.State == Networking.ConnectionState.Open && DeviceManagerService.DeviceContext.Device.SynchronizationMode == Devices.SynchronizationMode.SyncAll)
            {
                var result = await InteractionService.ShowContentDialogAsync(
                    $"Full Synchronization Required!",
                    $"Before we can continue we need to\nsynchronize the active configuration with your device.",
                    MessageDialogOptions.AffirmativeAndNegative,
                    new DialogSettings { AffirmativeButtonText = $"Yes, send configuration now", NegativeButtonText = "No, not yet" });

                if (result != MessageDialogButtons.Affirmative)
                    throw new OperationCanceledException();
            }
        }
        /// <summary>
        /// Push errors are shown to the user and lead back to the home page, as a declined prompt does.
        /// The progress dialog is disposed when the block exits.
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
                    // push; any exception, cancellation included, goes to the catch below.
                    await DeviceManagerService.DeviceContext.State.PushAsync();
                }
            }
            catch (Exception ex)
            {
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

            // Example: with an empty FileName, a Name of Studio and an extension of cfg, the save
            // dialog is offered Studio.cfg.
            if (string.IsNullOrEmpty(filename))
                filename = $"{configuration.Name}.{extension}";

            // The dialog may replace filename through ref; false means nothing was chosen and the
            // configuration is left untouched. The filter uses the description|pattern form, so
            // only files with the product extension are listed.
            if (InteractionService.TrySelectSingleFileSave(ref filename, "", "Select file name to locally save the configuration.", $"Configuration (*.{extension})|*.{extension}"))
            {
                // FileName and Name are set before saving, so they keep the chosen values even if
                // the save below throws; an empty name from the file store keeps the current Name.
                configuration.FileName = filename;
                var name = MvvmCross.Mvx.IoCProvider.Resolve<Stores.IO.IFileStore>().FileName(filename);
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

                        // Reached only after SaveAsync succeeds; the entry uses the newly derived
                        // Name and local time.
                        Application.ApplicationSettings.RecentFiles.Add(new Model.RecentConfiguration(configuration.SystemSettings.ModelName, configuration.Name, filename, System.DateTime.Now));
                        Application.Save();

                        UsageReporting.ReportUsage($"MWP_Dashboard_SaveConfiguration_Saved", filename);
                    }
                }
                catch(System.Exception ex)
                {
                    // Catches failures from the save, the recent-files entry or Application.Save;
                    // the error is shown and reported with filename and message in quotes, and is
                    // not rethrown.
                    await InteractionService.ShowContentDialogAsync("Save Configuration", $"We were unable to save the file.\n\n" + ex.Message + "\n\nPlease correct the problem and try again or save as another filename.",
                        MessageDialogOptions.Affirmative,
                        new DialogSettings { AffirmativeButtonText = "Dismiss"});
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

                        // The three saves run in this order; if one throws, the later ones are
                        // skipped, Finished is not reported and the catch shows the error.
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
		/// Read from device state on each access; the device-context handler re-raising all
		/// properties is what lets bound commands see a new value.
		/// </summary>
		public bool CanExecuteSaveLiveConfig => DeviceManagerService.DeviceContext.State.CanSaveLiveConfigAsync;
        
    }
}
