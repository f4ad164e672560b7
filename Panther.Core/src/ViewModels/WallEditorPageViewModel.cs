/*
 * Drives the wall editor page, with one VideoWallViewModel per configured canvas. Start builds
 * these walls, and OnNavigatingTo then indexes into them, so Start must run first. OnNavigatingTo
 * turns on undo capture, hooks the selection and device-context events, picks the current wall and
 * test pattern, resumes paused immediate mode and subscribes to pixel-mode messages.
 * OnNavigatingFrom undoes each of these, disposes the walls and pauses immediate mode. The
 * CurrentVideoWall setter and the selection handler keep the shared SelectedVideoWallIndex and the
 * current wall in step. The commands route drops to the messenger, push state to the device, save
 * the configuration to a file and save the live configuration on the device.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows.Input;

using MvvmCross.Plugin.Messenger;

using Panther.Core.Model;
using Panther.Core.Model.DragAndDrop;
using Panther.Core.Services;
using Panther.Core.Stores.IO;
using System.Threading.Tasks;
using MvvmCross;
using Panther.Core.Providers;
using Panther.Core.ViewModels.Dialogs;
using Panther.Core.MVVM;
using Panther.Core.Devices;
using MvvmCross.Commands;

namespace Panther.Core.ViewModels
{
	public class WallEditorPageViewModel : BasePageViewModel
	{
		/// <summary>
		/// Filled by Start and emptied, then set to null, by OnNavigatingFrom.
		/// </summary>
		ObservableCollection<VideoWallViewModel> _videoWalls = new ObservableCollection<VideoWallViewModel>();

		// Subscription tokens
		private MvxSubscriptionToken _editorPixelModeChangedMessageToken;

		public WallEditorPageViewModel()
		{
		}

		/// <summary>
		/// Reads device state on each get, so it only reaches the view when
		/// DeviceContext_PropertyChanged raises all properties.
		/// </summary>
		public bool IsImmediateModeAvailable
		{
			get => DeviceManagerService.DeviceContext.State.IsImmediateModeAvailable;
		}

		public bool IsConnected
		{
			get => DeviceManagerService.DeviceContext.State.IsConnected;
		}

		public override void Start()
		{
			foreach (Canvas canvas in ConfigurationService.Configuration.Canvases)
			{
				// Canvas numbers start at 1, so canvas 1 becomes wall index 0. Walls are added in
				// the order of Configuration.Canvases.
				VideoWalls.Add(ObjectCreator.CreateAndStart<VideoWallViewModel>(canvas.Number - 1));
			}
		}

		protected override void OnNavigatingTo()
		{
			ConfigurationService.Configuration.EnableUndoCapturing();
			ConfigurationService.Configuration.SelectionState.PropertyChanged += SelectionState_PropertyChanged;
			DeviceManagerService.DeviceContext.PropertyChanged += DeviceContext_PropertyChanged;
			// Uses the stored selection index, which must be a valid position in VideoWalls.
			CurrentVideoWall = VideoWalls[ConfigurationService.Configuration.SelectionState.SelectedVideoWallIndex];

			TestPattern = ConfigurationService.Configuration.Resources.TPGs.First();

			// ImmediatePaused is the state OnNavigatingFrom leaves behind, so returning to the
			// editor resumes immediate mode on the current wall.
			if (DeviceManagerService.DeviceContext.Device.ChangeExecutionMode == ChangeExecutionMode.ImmediatePaused)
			{
				// Run for the first time (immediate mode reconection).
				// no need to wait for this

				_ = CurrentVideoWall.EnableImmediateModeAsync();
			}
			_editorPixelModeChangedMessageToken = Messenger.SubscribeOnMainThread<EditorPixelModeChangedMessage>(DoEditorPixelModeChanged);
		}

		private void SelectionState_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Other selection changes are ignored. The wall setter writes this same index back,
			// and its early return ends that round trip once the same wall is resolved.
			if (e.PropertyName == nameof(ConfigurationService.Configuration.SelectionState.SelectedVideoWallIndex))
			{
				CurrentVideoWall = VideoWalls[ConfigurationService.Configuration.SelectionState.SelectedVideoWallIndex];
			}
		}

		private void DeviceContext_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Every getter here that reads device state, including IsConnected and both CanExecute
			// properties, is refreshed by this single call.
			RaiseAllPropertiesChanged();
		}

		private void DoEditorPixelModeChanged(EditorPixelModeChangedMessage obj)
		{
			// A pixel-mode change is handled like a fresh page load, so each wall runs
			// ViewAppeared again.
			PageLoaded();
		}
		public void PageLoaded()
		{
			foreach (VideoWallViewModel videowall in VideoWalls)
			{
				videowall.ViewAppeared();
			}
		}

		protected override async Task OnCanNavigateFromAsync()
		{
			// Walls are awaited one at a time, in collection order, before the base check runs.
			foreach (VideoWallViewModel videoWall in VideoWalls)
			{
				await videoWall?.CanNavigateFromAsync();
			}

			await base.OnCanNavigateFromAsync();
		}
		protected override void OnNavigatingFrom()
		{
			// Teardown mirrors OnNavigatingTo. The handlers are detached before the walls are
			// disposed, so no later event can index into a cleared collection.
			Messenger?.UnsubscribeGuarded(ref _editorPixelModeChangedMessageToken);

			ConfigurationService.Configuration.DisableUndoCapturing();
			DeviceManagerService.DeviceContext.PropertyChanged -= DeviceContext_PropertyChanged;

			ConfigurationService.Configuration.SelectionState.PropertyChanged -= SelectionState_PropertyChanged;

			// Clearing the current wall first calls NavigatingFrom on it before it is disposed.
			// Because the value is null, no selection index is written.
			CurrentVideoWall = null;
			foreach (VideoWallViewModel videoWall in VideoWalls)
			{
				videoWall.Dispose();
			}
			VideoWalls.Clear();
			VideoWalls = null;

			// Pause immediate mode while away from the editor
			if (DeviceManagerService.DeviceContext.Device.ChangeExecutionMode == ChangeExecutionMode.Immediate)
			{
				DeviceManagerService.DeviceContext.Device.ChangeExecutionMode = ChangeExecutionMode.ImmediatePaused;
			}
		}

		VideoWallViewModel _currentVideoWall;
		public VideoWallViewModel CurrentVideoWall
		{
			get => _currentVideoWall;
			set
			{
				// Assigning the same wall again does nothing, so no NavigatingFrom/NavigatingTo
				// pair runs and no usage is reported.
				if (value == _currentVideoWall) return;

				// The old wall is told it is being left before the new wall is told it is being
				// entered.
				_currentVideoWall?.NavigatingFrom();

				_currentVideoWall = value;

				_currentVideoWall?.NavigatingTo();

				if (_currentVideoWall != null)
				{
					// Writing the index raises SelectionState_PropertyChanged, which resolves the
					// same wall and returns at the equality check.
					ConfigurationService.Configuration.SelectionState.SelectedVideoWallIndex = _currentVideoWall.VideoWallIndex;
				}

				UsageReporting.ReportUsage("WallEditor_CurrentVideoWall", _currentVideoWall?.ToString());

				RaiseAllPropertiesChanged();
			}
		}

		#region Properties

		public ObservableCollection<VideoWallViewModel> VideoWalls
		{
			get => _videoWalls;
			set
			{
				_videoWalls = value;
				RaisePropertyChanged(nameof(VideoWalls));
			}
		}

		#endregion

		#region Commands
		MvxCommand<object> _PreviewDropCommand;

		public ICommand PreviewDropCommand
		{
			get => _PreviewDropCommand ?? (_PreviewDropCommand = new MvxCommand<object>(OnPreviewDrop));
			// A value that is not an MvxCommand<object> is stored as null, and the getter then
			// creates a fresh default command.
			set { _PreviewDropCommand = value as MvxCommand<object>; RaisePropertyChanged(nameof(PreviewDropCommand)); }
		}

		async void OnPreviewDrop(object dropItem)
		{
			// Only connector drag contexts that carry data are handled. Each recognised pairing of
			// context type and data type publishes one add-to-canvas message at the drop point,
			// and any other pairing is ignored.
			if (dropItem is ConnectorDragContext context && context.Data != null)
			{
				var pt = context.DropLocation;
				if (context is InputDragContext inputContext && inputContext.Data is AssetWindowSourceViewModel windowSourceViewModel)
				{
					// Window sources are added with a Flexible scaler and the boolean flag set to
					// false.
					Messenger?.Publish(new WindowSourceAddToCanvasMessage(this, windowSourceViewModel.Item, pt, WindowScalerType.Flexible, false));
				}
				else if (context is OutputDragContext outputContext && outputContext.Data is AssetViewportViewModel viewportViewModel)
				{
					Messenger?.Publish(new ViewportAddToCanvasMessage(this, viewportViewModel.Item, pt));
				}
				else if (context is LabelAssetDragContext && context.Data is LabelViewModel labelViewModel)
				{
					Messenger?.Publish(new LabelAddToCanvasMessage(this, labelViewModel, pt, true));
				}
			}
		}

		#endregion

		#region TPG Functions
		private TPG _testPattern;
		public TPG TestPattern
		{
			get => _testPattern;
			set
			{
				_testPattern = value;
				RaisePropertyChanged(nameof(TestPattern));

			}
		}

		/// <summary>
		/// Builds a new list on every get, keeping only resolutions marked for input that have a
		/// positive pixel clock.
		/// </summary>
		public List<Resolution> TPGResolutions
		{
			get => ConfigurationService.Configuration.Resources.Resolutions
				.Where(r => r.Availability.HasFlag(ResolutionAvailability.Input) && r.PixelClock > 0)
				.ToList();
		}
		#endregion

		#region Multiple Canvas

		[WCCommand("SelectCanvas")]
		public async Task SelectCanvas(VideoWallViewModel canvasvm)
		{
			UsageReporting.ReportUsage("VideoWall_SelectCanvas");

			try
			{
				// The current wall gets its chance to finish before the switch. Any exception
				// leaves the current wall unchanged and is dropped by the empty catch.
				await CurrentVideoWall.CanNavigateFromAsync();

				CurrentVideoWall = canvasvm;

				UsageReporting.ReportUsage("VideoWall_SelectCanvas_Finished", "");
			}
			catch
			{
			}
		}
		#endregion

		#region Take

		[WCCommand("Take", nameof(CanExecuteTake))]
		public async Task Take()
		{
			try
			{
				UsageReporting.ReportUsage("WallEditor_Take");

				// Reports usage before pushing. A failed push is dropped without a message.
				await DeviceManagerService.DeviceContext.State.PushAsync();
			}
			catch
			{
			}
		}

		public bool CanExecuteTake
		{
			get => DeviceManagerService.DeviceContext.State.CanPushAsync;
		}
		#endregion

		#region Save Configuration

		[WCCommand("SaveConfiguration")]
		public async Task SaveConfiguration()
		{
			UsageReporting.ReportUsage("WallEditor_SaveConfiguration");

			var config = ConfigurationService.Configuration;
			string fileName = config.FileName;

			// For the file type:
			string fileExt = ProductService.Product.FileExtension;

			// With no file name yet, the configuration name plus the product extension is offered,
			// for example "Lobby" and "cfg" give "Lobby.cfg".
			if (string.IsNullOrEmpty(fileName)) fileName = $"{config.Name}.{fileExt}";

			// The dialog can replace fileName through ref. Nothing is saved or changed unless it
			// returns true.
			if (InteractionService.TrySelectSingleFileSave(ref fileName, "", "Select file name to locally save the configuration.", $"Configuration (*.{fileExt})|*.{fileExt}"))
			{
				config.FileName = fileName;

				// Save the config
				var fileStore = Mvx.IoCProvider.Resolve<IFileStore>();
				string potentialName = fileStore.FileName(fileName, false);
				// The configuration takes its name from the chosen file, keeping the old name when
				// the store returns an empty one.
				config.Name = string.IsNullOrEmpty(potentialName) ? config.Name : potentialName;

				try
				{
					// The progress dialog lives only for the using block and is disposed once the
					// save and the recent-file update finish or throw.
					using (var progress = ObjectCreator.CreateAndStart<ProgressDialogViewModel>(null))
					{
						progress.Title = "Save Configuration";
						progress.Message = "Please wait while we save your\nconfiguration to a local file.";
						progress.Status = "Saving...";

						InteractionService.ShowProgressDialog(progress);

						await ConfigurationService.SaveAsync(fileName);

						// Add to recent file
						Application.ApplicationSettings.RecentFiles.Add(new RecentConfiguration(config.SystemSettings.ModelName, config.Name, fileName, DateTime.Now));

						Application.Save();

						UsageReporting.ReportUsage("WallEditor_SaveConfiguration_Saved", $"{fileName}");
					}
				}
				catch (Exception e)
				{
					// The exception message is shown to the user, and the failure is reported with
					// the file name and the message.
					await InteractionService.ShowContentDialogAsync("Save Configuration", $"We were unable to save the file.\n\n{e.Message}\n\nPlease correct the problem and try again or save as another filename.", MessageDialogOptions.Affirmative, new DialogSettings
					{
						AffirmativeButtonText = "Dismiss",
					});

					UsageReporting.ReportUsage("WallEditor_SaveConfiguration_Saved_Failed", $"\"{fileName}\", \"{e.Message}\"");
				}
			}
		}
		#endregion

		#region Save

		[WCCommand("SaveLiveConfig", nameof(CanExecuteSaveLiveConfig))]
		public async Task SaveLiveConfig()
		{
			UsageReporting.ReportUsage("VideoWall_SaveLiveConfig");

			try
			{
				string title = "Save Live Configuration on your device";

				// Nothing happens on the device until the user confirms.
				var dialogResult = await InteractionService.ShowContentDialogAsync
				(
					$"{title}",
					$"You are about to replace the currently Saved Configuration." +
						$"\n\nNOTE: Saving will allow us to reload your Configuration when the device starts up." +
							$"\n\nDo you want to continue and save the Live Configuration?",
					 MessageDialogOptions.AffirmativeAndNegative,
					 new DialogSettings { AffirmativeButtonText = "Yes, save Live Configuration", NegativeButtonText = "No, not yet" }
				);

				if (dialogResult == MessageDialogButtons.Affirmative)
				{
					using (var progress = ObjectCreator.CreateAndStart<ProgressDialogViewModel>(null))
					{
						progress.Title = $"Saving the Live Configuration";
						progress.Message = "Please wait while the live configuration\nis saved on your device.";
						progress.Status = "Saving...";

						InteractionService.ShowProgressDialog(progress);

						// The three saves run in sequence, and each starts only after the previous
						// one completes.
						await DeviceManagerService.DeviceContext.State.SaveLiveConfigAsync();
						await DeviceManagerService.DeviceContext.State.SaveResourcesAsync();
						await DeviceManagerService.DeviceContext.State.SaveFrontPanelAsync();
					}
					UsageReporting.ReportUsage("VideoWall_SaveLiveConfig_Finished", "");
				}
				else
				{
					UsageReporting.ReportUsage("VideoWall_SaveLiveConfig_Cancelled", "");
				}
			}
			catch
			{
				// Do nothing
			}
		}

		public bool CanExecuteSaveLiveConfig
		{
			get => DeviceManagerService.DeviceContext.State.CanSaveLiveConfigAsync;
		}
		#endregion

		/// <summary>
		/// Width and height are pushed down to every wall. No change notification is raised for
		/// them here.
		/// </summary>
		double _viewportWidth;
		public double ViewportWidth
		{
			get => _viewportWidth;
			set
			{
				_viewportWidth = value;
				foreach (var wall in VideoWalls)
				{
					wall.ViewportWidth = value;
				}
			}
		}

		double _viewportHeight;
		public double ViewportHeight
		{
			get => _viewportHeight;
			set
			{
				_viewportHeight = value;
				foreach (var wall in VideoWalls)
				{
					wall.ViewportHeight = value;
				}
			}
		}
	}
}
