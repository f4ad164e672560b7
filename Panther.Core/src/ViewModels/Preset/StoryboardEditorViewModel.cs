/*
 * Runs a per-canvas preset (storyboard) editing session that opens and closes in response to
 * messenger requests. While a session is open, the canvas is snapshotted, device changes run in
 * synchronised mode, the window preset analyser is off and the undo history's lower revision is
 * restricted. FinishEditing reverses each of these settings and takes the snapshot back unless the
 * device is in immediate mode. Three scratch storyboards, with negative ids derived from the
 * canvas number, hold the pre-editing canvas, the preset as it stood when editing began, and a
 * comparison copy used to detect unsaved changes. Takes and window input changes that arrive
 * during editing are written into the snapshot, so leaving the editor keeps their effect.
 */
using MvvmCross.IoC;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Devices;
using Panther.Core.Devices.Events;
using Panther.Core.Devices.Scoping;
using Panther.Core.Extensions;
using Panther.Core.Model;
using Panther.Core.Model.Animations;
using Panther.Core.Resources;
using Panther.Core.Services;
using Panther.Core.ViewModels.Dialogs;
using Panther.Core.ViewModels.Editor;
using Panther.Core.ViewModels.Editor.EditorContext;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Panther.Core.ViewModels.Preset
{
	/// <summary>
	/// One instance serves one Canvas, and every handler ignores messages for other canvases by
	/// comparing canvas references or numbers.
	/// </summary>
	public class StoryboardEditorViewModel : BasePageViewModel
	{
		private string _name = string.Empty;
		private MvxSubscriptionToken _requestEditingPresetMessageToken;
		private MvxSubscriptionToken _requestStopEditingPresetMessageToken;
		private MvxSubscriptionToken _presetTakeToken;
		private MvxSubscriptionToken _windowInputChangedMessageToken;
		private MvxSubscriptionToken _changeExecutionModeChangedMessageToken;
		private MvxSubscriptionToken _configurationAcceptChangesMessageToken;
		/// <summary>
		/// Refreshed by SnapshotCanvas and patched by take and input handlers. Its id is minus the
		/// canvas number, so canvas 3 gives -3.
		/// </summary>
		private Storyboard _canvasStateBeforeEditing = null;
		/// <summary>
		/// Built from the checked windows when editing starts, with id -1 minus the canvas number
		/// (canvas 3 gives -4). RestoreToOriginalAsync takes it back.
		/// </summary>
		private Storyboard _originalPreset = null!;
		/// <summary>
		/// Rebuilt by HasChanges from the current editor fields, with id -2 minus the canvas number
		/// (canvas 3 gives -5).
		/// </summary>
		private Storyboard _tempExitPreset = null!;
		/// <summary>
		/// Analyser state seen when editing began, so RestorePresetAnalyzer re-enables it only if
		/// it had been on.
		/// </summary>
		private bool _currentWindowPresetAnalyzerEnabled;
		private ChangeExecutionMode _currentChangeExecutionMode;
		private bool _isEditing;
		private VWPStoryboardViewModel _editingItem = null!;

		[MvvmCross.IoC.MvxInject]
		public IPresetManagerProvider PresetManagerService { get; set; } = null!;

		[MvvmCross.IoC.MvxInject]
		public IWindowPresetAnalyserProvider WindowPresetAnalyserProvider { get; set; } = null!;

		public Canvas Canvas { get; set; } = null!;

		public EditorContext EditorContext { get; set; } = null!;

		/// <summary>
		/// Canvas and its Configuration are updated only when the value really changes, so Canvas
		/// must be set before the first assignment.
		/// </summary>
		public bool IsEditing
		{
			get => _isEditing;
			set
			{
				if (SetProperty(ref _isEditing, value))
				{
					Canvas.IsEditing = value;
					Canvas.Configuration.IsEditing = value;
				}
			}
		}

		public VWPStoryboardViewModel EditingItem
		{
			get => _editingItem;
			set
			{
				SetProperty(ref _editingItem, value);
			}
		}

		/// <summary>
		/// Validation runs on every set, and a whitespace-only name counts as empty. CanSave is
		/// raised too because it depends on HasErrors.
		/// </summary>
		public string Name
		{
			get => _name;
			set
			{
				_name = value;
				if (string.IsNullOrEmpty(_name) || string.IsNullOrWhiteSpace(_name))
				{
					// validation failed: No Name
					AddError(LocalStrings.Preset_Error_CantBeEmpty, nameof(Name));
				}
				else if (_name.Length > Storyboard.MaxNameLength)
				{
					//validation failed: Name too long
					AddError(LocalStrings.Preset_Error_ExceedsMaxLength, nameof(Name));
				}
				else
				{
					// Clearing the error re-enables the SavePreset and SaveAndLeave commands
					// through CanSave.
					RemoveError(nameof(Name));
				}
				RaisePropertyChanged(() => Name);
				RaisePropertyChanged(() => CanSave);
			}
		}
		private double _duration;
		public double Duration
		{
			get => _duration;
			set
			{
				_duration = value;
				RaisePropertyChanged(() => Duration);
			}
		}
		/// <summary>
		/// Fixed bound exposed for binding; the Duration setter itself does not clamp.
		/// </summary>
		public double MaxDuration => 60;

		private bool _isLayoutOnly;
		public bool IsLayoutOnly
		{
			get => _isLayoutOnly;
			set
			{
				_isLayoutOnly = value;
				RaisePropertyChanged(() => IsLayoutOnly);
			}
		}

		/// <summary>
		/// Canvas must already be assigned, since the scratch storyboard ids are derived from its
		/// number. These four subscriptions last until disposal.
		/// </summary>
		public override void Start()
		{
			_requestEditingPresetMessageToken = Messenger.SubscribeOnMainThread<RequestEditingPresetMessage>(OnRequestPresetEditing);
			_requestStopEditingPresetMessageToken = Messenger.SubscribeOnMainThread<RequestFinishEditingPresetMessage>(OnRequestFinishEditing);
			_presetTakeToken = Messenger.SubscribeOnMainThread<PresetTakeMessage>(OnPresetTake);
			_windowInputChangedMessageToken = Messenger.SubscribeOnMainThread<WindowInputChangedMessage>(OnWindowInputChanged);

			_canvasStateBeforeEditing = Canvas.Configuration.ModelBuilder.Create<Storyboard>(new { Canvas.Configuration, id = -Canvas.Number });
			_originalPreset = Canvas.Configuration.ModelBuilder.Create<Storyboard>(new { Canvas.Configuration, id = -1 - Canvas.Number });
			_tempExitPreset = Canvas.Configuration.ModelBuilder.Create<Storyboard>(new { Canvas.Configuration, id = -2 - Canvas.Number });
		}
		protected override async Task OnCanNavigateFromAsync()
		{
			// Throwing cancels the navigation when the user chose to continue editing or the save
			// failed.
			if (await PromptToSaveOrDiscard())
				throw new OperationCanceledException();
		}

		// Skip this probing - saving - probing since we're leavigng the page anyway
		protected override void OnNavigatingFrom()
		{
			if (IsEditing)
			{
				// SkipChangesCheck set to true makes OnRequestFinishEditing call FinishEditing
				// without prompting again.
				Messenger.Publish(new RequestFinishEditingPresetMessage(this, EditingItem, true));
			}

			base.OnNavigatingFrom();
		}

		protected override void OnDisposeManaged()
		{
			// Runs before unsubscribing so an open session is restored and its finish message
			// published. It returns at once when nothing is being edited.
			FinishEditing();
			Messenger?.UnsubscribeGuarded(ref _requestEditingPresetMessageToken);
			Messenger?.UnsubscribeGuarded(ref _requestStopEditingPresetMessageToken);
			Messenger?.UnsubscribeGuarded(ref _presetTakeToken);
			Messenger?.UnsubscribeGuarded(ref _windowInputChangedMessageToken);
			_canvasStateBeforeEditing = null;
			_originalPreset = null;
		}

		private async void OnRequestPresetEditing(RequestEditingPresetMessage obj)
		{
			if (obj.StoryboardViewModel.Storyboard.Canvas != Canvas)
				return;

			// A "Continue editing" answer or a failed save keeps the current session instead of
			// switching items.
			if (await PromptToSaveOrDiscard())
				return;

			StartEditing(obj.StoryboardViewModel);
		}

		public void StartEditing(VWPStoryboardViewModel svm)
		{
			// The edit mode is switched even when the same item is requested again, which then
			// returns without disturbing the session.
			EditorContext.ChangeEditMode(PresetEditorMode.ID);

			if (EditingItem != null && EditingItem == svm)
				return;

			// An open session on another item is closed first, so its captured settings are
			// restored before new ones are captured.
			if (IsEditing)
				FinishEditing();

			IsEditing = true;
			CaptureAndDisablePresetAnalyzer();

			EditingItem = svm;
			Name = svm.Storyboard.Name;
			Duration = svm.Storyboard.Duration;
			IsLayoutOnly = svm.Storyboard.IsLayoutOnly;

			// Snapshot the canvas before editing
			SnapshotCanvas();

			// Switch to syncmode to disable live output while editing
			CaptureAndDisableLiveChanges();

			// Restore the preset once before we create our temp preset
			PresetManagerService.LocalTakeStoryboardAsync(svm.Storyboard);
			// Runs after the preset has been taken, so the checked windows match the stored preset
			// before the original copy is built from them.
			svm.Storyboard.PrepareCheckedWindows();

			// Paired with ReleaseLowerRevision in FinishEditing.
			Canvas.Configuration.Undo.RestrictLowerRevision();

			// Immediate mode and undo capturing are suspended so building the copy neither drives
			// the device nor records undo steps.
			using (new SuspendImmediateMode(DeviceManagerService.DeviceContext.Device))
			using (new SuspendUndoCapturing(Canvas.Configuration))
			{
				PresetManagerService.CreateStoryboard(_originalPreset, Canvas, svm.Storyboard.Name, svm.Storyboard.Duration, Canvas.WindowList.Where(w => w.IsChecked), svm.Storyboard.IsLayoutOnly);
				// Ignore these revisions so redo becomes truncated after editing starts
				_originalPreset.AcceptChanges();
			}

			// Begin editing animations
			EditingItem.Storyboard.StartEditing();
			// The flag is set and the message published only after everything is captured, so
			// listeners see a fully started session.
			EditingItem.IsEditing = true;
			Messenger.Publish(new EditingPresetMessage(this, EditingItem));

			// Listen for circumstances in which we should cancel editing early.
			_changeExecutionModeChangedMessageToken = Messenger.SubscribeOnMainThread<ChangeExecutionModeChangedMessage>(OnChangeExecutionModeChanged);
			// These two subscriptions exist only during a session and are dropped in
			// FinishEditing.
			_configurationAcceptChangesMessageToken = Messenger.SubscribeOnMainThread<ConfigurationAcceptChangesMesssage>(OnConfigurationAcceptChanges);
		}
		private async void OnRequestFinishEditing(RequestFinishEditingPresetMessage obj)
		{
			if (obj.StoryboardViewModel.Storyboard.Canvas != Canvas)
				return;

			// With SkipChangesCheck false, a "Continue editing" answer or a failed save leaves
			// editing open.
			if (!obj.SkipChangesCheck && await PromptToSaveOrDiscard())
				return;

			FinishEditing();
		}

		private void FinishEditing()
		{
			// Does nothing outside a session, so repeated finish requests and disposal are
			// harmless.
			if (!IsEditing)
				return;

			// Built before EditingItem is cleared, so the published message still carries the
			// edited view model.
			var message = new FinishEditingPresetMessage(this, EditingItem);

			EditingItem.Storyboard.FinishEditing();
			EditingItem.IsEditing = false;

			EditingItem = null;

			Messenger?.UnsubscribeGuarded(ref _changeExecutionModeChangedMessageToken);
			Messenger?.UnsubscribeGuarded(ref _configurationAcceptChangesMessageToken);

			RestorePresetAnalyzer();

			// When we leave editing we restore the state of the canvas before we started editing
			// as there may have been changes made to the canvas that we should not update unless
			// we truly leave the editor
			if (DeviceManagerService.DeviceContext.Device.ChangeExecutionMode != ChangeExecutionMode.Immediate)
				PresetManagerService.LocalTakeStoryboardAsync(_canvasStateBeforeEditing);

			IsEditing = false;
			// Releases the restriction set in StartEditing, then restores the execution mode
			// captured when editing began.
			Canvas.Configuration.Undo.ReleaseLowerRevision();
			RestoreLiveChanges();

			Messenger.Publish(message);

			EditorContext.ChangeEditMode(NormalMode.ID);
		}

		private void OnPresetTake(PresetTakeMessage obj)
		{
			// Only takes raised by PresetEvents for this canvas during editing are folded in. An
			// unknown preset number is ignored.
			if (!IsEditing) return;
			if (obj.CanvasNumber != Canvas.Number) return;
			if (!(obj.Sender is PresetEvents)) return;

			var storyboard = Canvas.Configuration.Storyboards.FirstOrDefault(p => p.Number == obj.Number);
			if (storyboard == null)
				return;

			using (new SuspendImmediateMode(DeviceManagerService.DeviceContext.Device))
			using (new SuspendUndoCapturing(Canvas.Configuration))
			{
				// Applies the take to the pre-editing state rather than to what is on screen in
				// the editor; see UpdateOriginals.
				UpdateOriginals(() => PresetManagerService.UpdateItems(storyboard, true));

				// Update the CanvasState revision
				// Bypass using the canvas property to avoid all the handlers and undo recording
#pragma warning disable WCPROP001 // use fully implemented property
				storyboard.Canvas.StbdCurrent = obj.Number;
#pragma warning restore WCPROP001 // use fully implemented property
				// Accepting the change right away keeps the StbdCurrent update from being seen as
				// a pending modification.
				storyboard.Canvas.AcceptChange(nameof(storyboard.Canvas.StbdCurrent));

				// If there are keyframe values that are still set to defaults, set them to the current live value
				// but copy the revision data too.
				storyboard.Clock.CurrentTime = TimeSpan.MaxValue;
				// With the clock at TimeSpan.MaxValue, GetCurrentValue evaluates each animation at
				// its end. That value replaces the snapshot's first keyframe, so leaving editing
				// reproduces the taken preset.
				foreach (IKeyFrameAnimation anim in storyboard.Animations.Values)
				{
					// Snapshot keys are the target's FullName, a dot, and the property name, for
					// example "W1.Input". A null lookup or missing keyframe leaves eValue null and
					// the entry is skipped.
					var e = _canvasStateBeforeEditing.Animations[(anim.TargetObject as DeviceModel).FullName + "." + anim.TargetProperty]?.Keyframes?[0] as IKeyFrame;
					var eValue = e?.Value;
					if (eValue != null)
					{
						// set the internal value to the new updated value without a modification
						var newValue = (anim as AnimationTimeline).GetCurrentValue(eValue, storyboard.Clock);
						e.Value = newValue;
					}
				}

				// Accepting keeps these patched keyframes from counting as pending changes in the
				// snapshot.
				_canvasStateBeforeEditing.AcceptChanges();
			}
		}
		private void OnWindowInputChanged(WindowInputChangedMessage obj)
		{
			if (!IsEditing)
				return;
			if (obj.Window.Canvas.Number != Canvas.Number)
				return;
			// Only input changes raised by WindowEvents for this canvas during editing are
			// handled.
			if (!(obj.Sender is WindowEvents))
				return;

			using (new SuspendImmediateMode(DeviceManagerService.DeviceContext.Device))
			using (new SuspendUndoCapturing(Canvas.Configuration))
			{
				// The new input is applied to the pre-editing state. The snapshot keyframe is then
				// updated so that FinishEditing's restore keeps the new input.
				UpdateOriginals(() => obj.Window.SetPropertyFromString(nameof(obj.Window.Input), obj.Input.FullName, true));

				var inputFrame = _canvasStateBeforeEditing.Animations[obj.Window.FullName + "." + nameof(obj.Window.Input)]?.Keyframes?[0] as IKeyFrame;
				if (inputFrame != null)
					inputFrame.Value = obj.Input;

				_canvasStateBeforeEditing.AcceptChanges();
			}
		}
		private void OnChangeExecutionModeChanged(ChangeExecutionModeChangedMessage obj)
		{
			if (!IsEditing) return;

			// When the user leaves immediate mode during editing, the state reached in immediate
			// mode becomes the new baseline that FinishEditing restores.
			if (obj.OldMode == ChangeExecutionMode.Immediate && obj.NewMode == ChangeExecutionMode.Synchronised)
			{
				SnapshotCanvas();
			}
		}

		private void OnConfigurationAcceptChanges(ConfigurationAcceptChangesMesssage obj)
		{
			// Every accepted configuration change refreshes the baseline snapshot. This handler is
			// subscribed only while editing.
			SnapshotCanvas();
		}

		private void CaptureAndDisablePresetAnalyzer()
		{
			_currentWindowPresetAnalyzerEnabled = WindowPresetAnalyserProvider.AnalyzerEnabled;
			WindowPresetAnalyserProvider.AnalyzerEnabled = false;
		}

		private void RestorePresetAnalyzer()
		{
			// Reenable is called only when the analyser was on before editing; otherwise it stays
			// off.
			if (_currentWindowPresetAnalyzerEnabled)
				WindowPresetAnalyserProvider.Reenable();
		}

		private void CaptureAndDisableLiveChanges()
		{
			_currentChangeExecutionMode = DeviceManagerService.DeviceContext.Device.ChangeExecutionMode;
			DeviceManagerService.DeviceContext.Device.ChangeExecutionMode = ChangeExecutionMode.Synchronised;
		}

		private void RestoreLiveChanges()
		{
			DeviceManagerService.DeviceContext.Device.ChangeExecutionMode = _currentChangeExecutionMode;
		}

		/// <summary>
		/// Captures the current editor state of all windows into a temporary storyboard, then
		/// applies the pre-editing snapshot to the items. It runs the action against that state and
		/// finally puts the captured editor state back.
		/// </summary>
		private void UpdateOriginals(Action action)
		{
			// Uses the same id as the snapshot, minus the canvas number, but it is a separate
			// instance that is discarded afterwards.
			var osb = Canvas.Configuration.ModelBuilder.Create<Storyboard>(new { Canvas.Configuration, id = -Canvas.Number });
			PresetManagerService.CreateStoryboard(osb, Canvas, "CanvasState" + Canvas.Number, 0, Canvas.WindowList, false);
			osb.AcceptChanges();

			PresetManagerService.UpdateItems(_canvasStateBeforeEditing, true);
			action();
			PresetManagerService.UpdateItems(osb, false);
		}

		private void SnapshotCanvas()
		{
			using (new SuspendImmediateMode(DeviceManagerService.DeviceContext.Device))
			using (new SuspendUndoCapturing(Canvas.Configuration))
			{
				// Captures every window, not only checked ones, with duration 0 and layout-only
				// off, so the whole canvas can be restored.
				PresetManagerService.CreateStoryboard(_canvasStateBeforeEditing, Canvas, "CanvasSnapshot" + Canvas.Number, 0, Canvas.WindowList, false);
				_canvasStateBeforeEditing.AcceptChanges();
			}
		}

		/// <summary>
		/// Returns true when the user chose "Continue editing" or saving failed. Discard and a
		/// successful Save return false, so the caller goes on.
		/// </summary>
		public async Task<bool> PromptToSaveOrDiscard()
		{
			if (!IsEditing)
				return false;
			// No dialog is shown when the stored preset already matches the editor state.
			if (!HasChanges())
				return false;

			var r = await InteractionService.ShowContentDialogAsync($"Unsaved changes for preset {EditingItem.Storyboard.Number}",
				$"Preset {EditingItem.Storyboard.Number} has unsaved changes.\n\nIf you leave editing without saving, your changes will be lost.",
				MessageDialogOptions.DestructiveAffirmativeAndNegativeAndSingleAuxiliary,
				new DialogSettings { AffirmativeButtonText = "Save and close", FirstAuxiliaryButtonText = "Discard changes", NegativeButtonText = "Continue editing" });
			// "Continue editing" is the negative button. Discard, and any other result, fall
			// through to false.
			if (r == MessageDialogButtons.Negative)
				return true;
			else if (r == MessageDialogButtons.Affirmative)
			{
				await SavePresetAsync();
				// Returns the failure flag set by SavePresetAsync. Callers finish or switch
				// editing only when this is false.
				return _saveFailed;
			}
			return false;
		}

		/// <summary>
		/// Builds _tempExitPreset from the edited Name, Duration, layout flag and checked windows,
		/// then treats any nonzero CompareTo result against the stored preset as a change.
		/// </summary>
		private bool HasChanges()
		{
			using (new SuspendImmediateMode(DeviceManagerService.DeviceContext.Device))
			using (new SuspendUndoCapturing(Canvas.Configuration))
			{
				var checkedWindows = EditingItem.Storyboard.Canvas.WindowList.Where(w => w.IsChecked);
				PresetManagerService.CreateStoryboard(_tempExitPreset, EditingItem.Storyboard.Canvas, Name, Duration, checkedWindows, IsLayoutOnly);
				_tempExitPreset.AcceptChanges();
			}
			return EditingItem.Storyboard.CompareTo(_tempExitPreset) != 0;
		}
		private bool _showConfirmSave = false;
		private bool _saveFailed;
		public bool ShowConfirmSave
		{
			get { return _showConfirmSave; }
			set
			{
				_showConfirmSave = value;
				RaisePropertyChanged(() => ShowConfirmSave);
			}
		}
		public bool CanSave => !HasErrors;

		[WCCommand("SavePreset", nameof(CanSave))]
		public async Task SavePresetAsync()
		{
			Storyboard? sb = EditingItem.Storyboard; // capture against potential sb = null as result of task awaiting
			_saveFailed = false;
			try
			{
				UsageReporting.ReportUsage("StoryboardEditor_SavePreset", "");

				ShowConfirmSave = false;

				// A missing storyboard returns without marking a failure.
				if (sb == null) return;
				var checkedWindows = sb.Canvas.WindowList.Where(w => w.IsChecked);
				// Any exception from here on is caught and recorded in _saveFailed, which
				// PromptToSaveOrDiscard and SaveAndLeavePresetAsync read.
				await PresetManagerService.SaveStoryboardAsync(sb, sb.Canvas, Name, Duration, checkedWindows, IsLayoutOnly);

				UsageReporting.ReportUsage("StoryboardEditor_SavePreset_Saved", $"{sb.Canvas} {sb.Number} {sb.Name} {sb.Duration} {sb.IsLayoutOnly}");
			}
			catch { _saveFailed = true; }
		}

		[WCCommand("SaveAndLeave", nameof(CanSave))]
		public async Task SaveAndLeavePresetAsync()
		{
			await SavePresetAsync();
			// Editing ends only after a successful save, so a failure keeps the session open with
			// its edits.
			if (!_saveFailed)
				FinishEditing();
		}

		[WCCommand("CheckSelectedWindows")]
		public void CheckSelectedWindows()
		{
			// Checking marks windows for inclusion in the preset; selection itself is left
			// unchanged.
			Canvas.WindowList.Where(w => w.IsSelected).ForEach(w => { w.IsChecked = true; });
		}
		[WCCommand("CheckAllWindows")]
		public void CheckAllWindows()
		{
			Canvas.WindowList.ForEach(w => { w.IsChecked = true; });
		}
		[WCCommand("ClearCheckAllWindows")]
		public void ClearCheckAllWindows()
		{
			Canvas.WindowList.ForEach(w => { w.IsChecked = false; });
		}
		[WCCommand("InvertCheckAllWindows")]
		public void InvertCheckAllWindows()
		{
			Canvas.WindowList.ForEach(w => { w.IsChecked = !w.IsChecked; });
		}
		[WCCommand("RestoreToOriginal")]
		public Task RestoreToOriginalAsync()
		{
			// The name comes from the stored preset, while duration and layout flag come from the
			// copy captured at StartEditing.
			Name = EditingItem.Storyboard.Name;
			Duration = _originalPreset.Duration;
			IsLayoutOnly = _originalPreset.IsLayoutOnly;

			_originalPreset.PrepareCheckedWindows();
			return PresetManagerService.LocalTakeStoryboardAsync(_originalPreset);
		}
		[WCCommand("LoadPresetWindows")]
		public Task LoadPresetWindowsAsync()
		{
			// Reloads the editor fields and windows from the stored preset, discarding unsaved
			// edits without leaving editing.
			Name = EditingItem.Storyboard.Name;
			Duration = EditingItem.Storyboard.Duration;
			IsLayoutOnly = EditingItem.Storyboard.IsLayoutOnly;

			EditingItem.Storyboard.PrepareCheckedWindows();
			return PresetManagerService.LocalTakeStoryboardAsync(EditingItem.Storyboard);
		}
		[WCCommand("LoadCanvasWindows")]
		public Task LoadCanvasWindowsAsync()
		{
			// Shows the pre-editing canvas state without ending the session.
			return PresetManagerService.LocalTakeStoryboardAsync(_canvasStateBeforeEditing);
		}
		[WCCommand("SelectPresetWindows")]
		public Task SelectPresetWindows()
		{
			return PresetManagerService.LocalTakeStoryboardAsync(_canvasStateBeforeEditing);
		}
		[WCCommand("SelectWindows")]
		public void SelectWindows()
		{
			// Makes the selection equal the checked set, then asks selection listeners to refresh.
			EditingItem.Storyboard.Canvas.WindowList.ForEach(w => w.IsSelected = w.IsChecked);
			Messenger.Publish(new EditorItemSelectionChangingMessage(this, SelectionChangedAction.Refresh));
		}

		[WCCommand("DeselectWindows")]
		public void DeselectWindows()
		{
			Canvas.WindowList.ForEach(w => w.IsSelected = false);
			Messenger.Publish(new EditorItemSelectionChangingMessage(this, SelectionChangedAction.Refresh));
		}

		[WCCommand("InvertSelectedWindows")]
		public void InvertSelectedWindows()
		{
			Canvas.WindowList.ForEach(w => w.IsSelected = !w.IsSelected);
			Messenger.Publish(new EditorItemSelectionChangingMessage(this, SelectionChangedAction.Refresh));
		}
	}


	/// <summary>
	/// Published to ask editors to start editing a storyboard view model. Only the editor whose
	/// Canvas matches the storyboard's canvas acts on it.
	/// </summary>
	public class RequestEditingPresetMessage : MvxMessage
	{
		public RequestEditingPresetMessage(object sender, VWPStoryboardViewModel svm) : base(sender)
		{
			StoryboardViewModel = svm;
		}

		public VWPStoryboardViewModel StoryboardViewModel { get; }

	}
	/// <summary>
	/// SkipChangesCheck lets the sender end editing without the save-or-discard prompt.
	/// </summary>
	public class RequestFinishEditingPresetMessage : MvxMessage
	{
		public RequestFinishEditingPresetMessage(object sender, VWPStoryboardViewModel svm, bool skipChangesCheck = false) : base(sender)
		{
			StoryboardViewModel = svm;
			SkipChangesCheck = skipChangesCheck;
		}
		public VWPStoryboardViewModel StoryboardViewModel { get; }
		public bool SkipChangesCheck { get; private set; }
	}
	/// <summary>
	/// Announces that a session has started, once StartEditing has captured its state.
	/// </summary>
	public class EditingPresetMessage : MvxMessage
	{
		public EditingPresetMessage(object sender, VWPStoryboardViewModel svm) : base(sender)
		{
			StoryboardViewModel = svm;
		}
		public VWPStoryboardViewModel StoryboardViewModel { get; }
	}
	/// <summary>
	/// Sent when a session ends. IsNavigatingFrom defaults to false and FinishEditing does not set
	/// it.
	/// </summary>
	public class FinishEditingPresetMessage : MvxMessage
	{
		public FinishEditingPresetMessage(object sender, VWPStoryboardViewModel svm, bool isNavigatingFrom = false) : base(sender)
		{
			StoryboardViewModel = svm;
			IsNavigatingFrom = isNavigatingFrom;
		}

		public VWPStoryboardViewModel StoryboardViewModel { get; }
		public bool IsNavigatingFrom { get; private set; }

	}
}
