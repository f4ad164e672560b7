/*
 * Drives the label tools of the video wall editor: it switches label edit mode, reports which add,
 * edit and remove commands are enabled, and runs those flows for text, image, live-source,
 * source-alias and timecode labels. A new label is created through the label manager provider and
 * configured in the add/edit template dialog. On confirmation, Parent.LabelsViewModel resyncs the
 * label list and then a LabelAddToCanvasMessage is published with the drop location. Start
 * subscribes to selection and label-list messages that re-raise the Can* properties, and
 * OnNavigatingFrom unsubscribes and leaves edit mode. Parent, EditorContext and Canvas must be set
 * before the properties and commands are used.
 */
using MvvmCross.Base;
using MvvmCross.Commands;
using MvvmCross.IoC;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Panther.Core.Devices.Scoping;
using Panther.Core.Model;
using Panther.Core.MVVM;
using Panther.Core.Providers;
using Panther.Core.Services;
using Panther.Core.ViewModels;
using Panther.Core.ViewModels.Dialogs;
using Panther.Core.ViewModels.Editor.EditorContext;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Panther.Core.Labels.ViewModels;
public class LabelsEditorViewModel : BasePageViewModel
{
    public Canvas? Canvas { get; set; }

    public VideoWallViewModel Parent { get; set; }

    public EditorContext EditorContext { get; set; }

    LabelViewModel _selectedLabel;
    /// <summary>
    /// Setting the selection also re-raises CanAddSelectedLabel, so a bound add command asks for
    /// its state again.
    /// </summary>
    public LabelViewModel SelectedLabel
    {
        get => _selectedLabel;
        set
        {
            SetProperty(ref _selectedLabel, value);
            RaisePropertyChanged("CanAddSelectedLabel");
        }
    }

    bool _showLabelSelection;
    public bool ShowExistingLabelSelection
    {
        get => _showLabelSelection;
        set => SetProperty(ref _showLabelSelection, value);
    }

    bool _showNewLabelSelection;
    public bool ShowNewLabelSelection
    {
        get => _showNewLabelSelection;
        set => SetProperty(ref _showNewLabelSelection, value);
    }

    bool _isEditing = false;
    public bool IsEditing
    {
        get => _isEditing;
        // The edit mode change and the request message run on every assignment, even when the
        // value is unchanged, so setting false twice publishes RequestFinishEditingLabelsMessage
        // twice.
        set
        {
            if (value == true)
            {
                EditorContext.ChangeEditMode(LabelEditorMode.ID);
                Messenger.Publish(new RequestEditingLabelsMessage(this));
            }
            else
            {
                EditorContext.ChangeEditMode(NormalMode.ID);
                Messenger.Publish(new RequestFinishEditingLabelsMessage(this));
            }

            // SetProperty returns true only on an actual change, so refreshing the windows'
            // enabled state and CanAssignLabelWindow happens once per real toggle.
            if (SetProperty(ref _isEditing, value))
            {
                Parent.WindowsViewModel.RefreshWindowsIsEnabled();
                Parent.RaisePropertyChanged("CanAssignLabelWindow");
            }
        }
    }

    MvxSubscriptionToken _editorItemSelectionChangedMessageToken;
    MvxSubscriptionToken _labelsListChangedMessageMessageToken;

    [MvxInject] 
    public ILabelManagerProvider LabelManagerProvider { get; set; }
    public override void Start()
    {
        // The subscription tokens are kept in fields so that OnNavigatingFrom can release these
        // subscriptions.
        base.Start();
        _editorItemSelectionChangedMessageToken = Messenger.Subscribe<EditorItemSelectionChangedMessage>(OnEditorItemSelectionChanged);

        _labelsListChangedMessageMessageToken = Messenger.Subscribe<LabelsListChangedMessage>(OnLabelsListChanged);
    }

    /// <summary>
    /// A selection change can alter IsParentSelected and the selected window's
    /// SourceTextChildLabel, so every property that depends on them is re-raised.
    /// </summary>
    private void OnEditorItemSelectionChanged(EditorItemSelectionChangedMessage obj)
    {
        RaisePropertyChanged("CanQuickAddTextLabel");
        RaisePropertyChanged("CanQuickAddLiveSourceLabel");
        RaisePropertyChanged("CanAddSelectedLabel");
        RaisePropertyChanged("CanAddNewLabel");
        RaiseAllSourceTextPropertyChanges();
    }
    private void RaiseAllSourceTextPropertyChanges()
    {
        RaisePropertyChanged("CanAddSourceTextLabel");
        RaisePropertyChanged("ShowSourceLabelTools");
        RaisePropertyChanged("CanEditSourceTextLabel");
        RaisePropertyChanged("AddSourceTextLabelToolTip");
    }

    /// <summary>
    /// LabelsListChangedMessage comes from LabelsViewModel.SyncLabels, after which the provider's
    /// availability counts and timecode presence may differ.
    /// </summary>
    private void OnLabelsListChanged(LabelsListChangedMessage message)
    {
        RaisePropertyChanged("CanAddNewLabel");
        RaisePropertyChanged("CanQuickAddTextLabel");
        RaisePropertyChanged("CanQuickAddLiveSourceLabel");
        RaisePropertyChanged("CanQuickAddTimecodeLabel");
        RaisePropertyChanged("CanEditTimeCodeLabel");
        RaisePropertyChanged("AddCreateTimeCodeLabelText");
    }

    protected override void OnNavigatingFrom()
    {
        base.OnNavigatingFrom();
        // The subscriptions are released before IsEditing is cleared.
        Messenger?.UnsubscribeGuarded(ref _editorItemSelectionChangedMessageToken); // just in case
        Messenger?.UnsubscribeGuarded(ref _labelsListChangedMessageMessageToken);
        // Because the setter acts even when the value is already false, leaving the page always
        // switches the editor back to NormalMode and publishes the finish message.
        IsEditing = false;
    }
    
    /// <summary>
    /// Closes both label selection panels and re-raises the properties that depend on configuration
    /// info.
    /// </summary>
    public void RefreshConfigurationInfo()
    {
        ShowExistingLabelSelection = false;
        ShowNewLabelSelection = false;
        RaisePropertyChanged("CanAddNewLabel");
        RaisePropertyChanged("CanAddSelectedLabel");
        RaisePropertyChanged("CanAddSourceTextLabel");
    }

    #region Check Parent Selection
    /// <summary>
    /// With nothing selected, this returns true; with a selection, it returns the selected item's
    /// IsParentable, and false if SelectedItem is null while SelectedItems is not empty.
    /// </summary>
    private bool IsParentSelected
    {
        get
        {
            if (Parent.SelectedItems.Count > 0)
                return Parent.SelectedItem?.IsParentable ?? false;

            return true;
        }
    }
    #endregion

    #region Add New Label / Add Selected Label
    private bool HasAvailableWindows
    {
        get
        {
            // Canvas.Number is 1-based, so canvas 1 reads CanvasInfos[0]; a null Canvas throws
            // here.
            return ConfigurationService.Configuration.ConfigurationInfo.CanvasInfos[Canvas.Number - 1].WindowsRemaining > 0;
        }
    }
    /// <summary>
    /// All three checks must pass: the parent selection allows it, the provider has a label slot,
    /// and the canvas has at least one window remaining.
    /// </summary>
    public bool CanAddNewLabel { get => IsParentSelected && LabelManagerProvider.HasAnyLabelsAvailable && HasAvailableWindows; }
    public bool CanAddSelectedLabel { get => IsParentSelected && HasAvailableWindows; }
    #endregion

    #region Add Source Text Label
    /// <summary>
    /// This is false when nothing is selected, because the null-conditional yields null.
    /// </summary>
    private bool SelectedItemHasSourceTextLabel => Parent.SelectedItem?.SourceTextChildLabel != null;
    public bool ShowSourceLabelTools
    {
        get
        {
            // Source label tools appear only for a parentable window item; any other item type, or
            // no selection, hides them.
            if (Parent.SelectedItem is WindowEditorItemViewModel)
                return Parent.SelectedItem?.IsParentable ?? false;

            return false;
        }
    }
    public string AddSourceTextLabelToolTip => CanAddSourceTextLabel ? "Add source alias label" : "Source label already added to Window";
    /// <summary>
    /// This needs a window without a source text label, an available 1K label and a remaining
    /// window on this canvas.
    /// </summary>
    public bool CanAddSourceTextLabel { get => !SelectedItemHasSourceTextLabel && LabelManagerProvider.HasAvailable1KLabels && HasAvailableWindows; }
    [WCCommand(nameof(AddSourceTextLabel), nameof(CanAddSourceTextLabel))]
    public async void AddSourceTextLabel(object location)
    {
        // A null label means the provider could not create one, and the command does nothing.
        Label label = GetNextLabel(LabelType.SourceText);
        if (label == null)
            return;

        AddEditLabelTemplateDialogViewModel aeltdvm = ObjectCreator.CreateAndStart<AddEditLabelTemplateDialogViewModel>(
            new
            {
                Label = label,
                IsEdit = false,
                IsPreview = false
            });

        // We're adding a source label - enforce the src alias
        if (Parent.SelectedItem?.Item is Window lblWindow)
        {
            // For example, a window whose FullName is W1 yields the name SrcLbl_W1, and the label
            // text starts as that window's input alias.
            aeltdvm.LabelText = lblWindow.Input.ActualAlias;
            aeltdvm.Name = $"SrcLbl_{lblWindow.FullName}";
        }

        // Tools are refreshed after the dialog, because the window may now own a source text
        // label: the placed label window becomes a child of the window whose alias it shows.
        await AddLabelToCanvas(location, aeltdvm, label);
        // The placed label window is found by matching its Input to the new label; if no source
        // matches, no parent is set.
        if (Parent.SelectedItem?.Item is Window aliasWindow && Parent.WindowsViewModel.Sources.FirstOrDefault(s => s.ItemT.Input == label) is { } labelWindowVM)
            labelWindowVM.ItemT.Parent = aliasWindow;

        // These are re-raised so the add tool disables and the edit and remove tools enable once
        // the window owns the label.
        RaiseAllSourceTextPropertyChanges();
    }
    public bool CanEditSourceTextLabel { get => SelectedItemHasSourceTextLabel; }
    [WCCommand(nameof(EditSourceTextLabel), nameof(CanEditSourceTextLabel))]
    public async void EditSourceTextLabel(object location)
    {
        // This runs only when the selected item is a window view model that already has a source
        // text child label.
        if (Parent.SelectedItem is WindowEditorItemViewModel windowVM && windowVM.SourceTextChildLabel is { } sourceTLabel)
        {
            AddEditLabelTemplateDialogViewModel aeltdvm = ObjectCreator.CreateAndStart<AddEditLabelTemplateDialogViewModel>(
                new
                {
                    Label = sourceTLabel,
                    IsEdit = true,
                    IsPreview = false
                });

            // The text is reset to the window's current alias on each edit, so the label follows
            // alias changes made since it was created.
            aeltdvm.LabelText = windowVM.ItemT.Input.ActualAlias;

            MessageDialogButtons result;
            // Undo capturing is suspended only while the dialog is shown; the save and border
            // updates below run after the using block has ended.
            using (new SuspendUndoCapturing(ConfigurationService.Configuration))
                result = await InteractionService.ShowContentDialogAsync(aeltdvm);

            if (result == MessageDialogButtons.Affirmative && !aeltdvm.HasApplyErrors)
            {
                await LabelManagerProvider.SaveLabelAsync(sourceTLabel, false, true, false);
                Parent.MatchResolutionSize(); // Just in case
                // The window takes the label's border colour and thickness so that its frame
                // matches the edited label.
                windowVM.ItemT.BdrRGB = sourceTLabel.BorderColor;
                windowVM.ItemT.BdrPixWidth = sourceTLabel.BorderThickness;
            }
        }
    }
    [WCCommand(nameof(RemoveSourceTextLabel), nameof(CanEditSourceTextLabel))]
    public async void RemoveSourceTextLabel(object location)
    {
        if (Parent.SelectedItem is WindowEditorItemViewModel windowVM &&
            windowVM.SourceTextChildLabel is { } sourceTLabel)
        {
            // The label's window view model is looked up before the label is deleted, and a
            // deletion message is published for it only if one was found.
            var labelWindowVM = Parent.WindowsViewModel.Sources
                .FirstOrDefault(s => s.ItemT.Input == sourceTLabel);

            await LabelManagerProvider.DeleteLabel(sourceTLabel);
            if (labelWindowVM != null)
            {
                Messenger?.Publish(new EditorItemDeletedMessage(labelWindowVM, labelWindowVM.Item));
            }
            RaiseAllSourceTextPropertyChanges();
        }
    }
    #endregion

    #region Quick Add Text Label
    /// <summary>
    /// This checks only label availability, not parent selection or remaining windows.
    /// </summary>
    public bool CanQuickAddTextLabel { get => LabelManagerProvider.HasAvailable1KLabels; }
    [WCCommand(nameof(QuickAddTextLabel), nameof(CanQuickAddTextLabel))]
    public async void QuickAddTextLabel(object location)
    {
        Label label = GetNextLabel(LabelType.Text);
        if (label == null)
            return;

        ShowNewLabelSelection = false;

        AddEditLabelTemplateDialogViewModel aeltdvm = ObjectCreator.CreateAndStart<AddEditLabelTemplateDialogViewModel>(
            new
            {
                Label = label,
                IsEdit = false,
                IsPreview = false
            });

        await AddLabelToCanvas(location, aeltdvm, label);
    }
    /// <summary>
    /// No can-execute property is named, so this command has no enable condition from this class.
    /// </summary>
    [WCCommand("QuickAddImageLabel")]
    public async void QuickAddImageLabel(object location)
    {
        Label label = GetNextLabel(LabelType.Image);
        if (label == null)
            return;

        ShowNewLabelSelection = false;

        AddEditLabelTemplateDialogViewModel aeltdvm = ObjectCreator.CreateAndStart<AddEditLabelTemplateDialogViewModel>(
            new
            {
                Label = label,
                IsEdit = false,
                IsPreview = false
            });

        await AddLabelToCanvas(location, aeltdvm, label);
    }
    #endregion

    #region Quick Add Live Source Label
    public bool CanQuickAddLiveSourceLabel { get => LabelManagerProvider.HasAvailable1KLabels; }
    [WCCommand(nameof(QuickAddLiveSourceLabel), nameof(CanQuickAddLiveSourceLabel))]
    public async void QuickAddLiveSourceLabel(object location)
    {
        Label label = GetNextLabel(LabelType.LiveSource);
        if (label == null)
            return;

        ShowNewLabelSelection = false;

        AddEditLabelTemplateDialogViewModel aeltdvm = ObjectCreator.CreateAndStart<AddEditLabelTemplateDialogViewModel>(
            new
            {
                Label = label,
                IsEdit = false,
                IsPreview = false
            });

        await AddLabelToCanvas(location, aeltdvm, label);
    }
    #endregion

    #region Quick Add Timecode Label
    /// <summary>
    /// Button text reads "Add" when a timecode label already exists and is reused, and "Create"
    /// otherwise.
    /// </summary>
    public string AddCreateTimeCodeLabelText => LabelManagerProvider.HasTimecodeLabel ? "Add" : "Create";
    public bool CanQuickAddTimecodeLabel => LabelManagerProvider.HasAvailable1KLabels && HasAvailableWindows;
    [WCCommand(nameof(QuickAddTimecodeLabel), nameof(CanQuickAddTimecodeLabel))]
    public async void QuickAddTimecodeLabel(object location)
    {
        // Timecodes can only be created once per config.
        if (LabelManagerProvider.GetTimeCodeLabel() is TimecodeLabel timecodeLabel)
        {
            // An existing timecode label is placed again through its own view model, with no
            // dialog; a null view model leaves the canvas unchanged.
            var labelViewModel = LabelManagerProvider.CreateLabelViewModel(timecodeLabel.LabelType, new { Label = timecodeLabel, isEditing = false });
            labelViewModel?.AddLabelToCanvas(location);

            return;
        }

        Label label = GetNextLabel(LabelType.TimeCode);
        if (label == null)
            return;

        ShowNewLabelSelection = false;
        AddEditLabelTemplateDialogViewModel aeltdvm = ObjectCreator.CreateAndStart<AddEditLabelTemplateDialogViewModel>(
            new
            {
                Label = label,
                IsEdit = false,
                IsPreview = false
            });

        await AddLabelToCanvas(location, aeltdvm, label);
    }
    public bool CanEditTimeCodeLabel => LabelManagerProvider.HasTimecodeLabel;
    [WCCommand(nameof(EditTimeCodeLabel), nameof(CanEditTimeCodeLabel))]
    public async void EditTimeCodeLabel(object location)
    {
        // Does nothing when no timecode label exists.
        var timecodeLabel = LabelManagerProvider.GetTimeCodeLabel();
        if (timecodeLabel != null)
        {
            AddEditLabelTemplateDialogViewModel aeltdvm = ObjectCreator.CreateAndStart<AddEditLabelTemplateDialogViewModel>(
                new
                {
                    Label = timecodeLabel,
                    IsEdit = true,
                    IsPreview = false
                });

            MessageDialogButtons result;
            using (new SuspendUndoCapturing(ConfigurationService.Configuration))
                result = await InteractionService.ShowContentDialogAsync(aeltdvm);

            if (result == MessageDialogButtons.Affirmative && !aeltdvm.HasApplyErrors)
            {
                await LabelManagerProvider.SaveLabelAsync(timecodeLabel, false, true, false);
                // Update all labels in the layout
                foreach (var timecodeLabelVM in Parent.WindowsViewModel.Sources.Where(m => m.ItemT.Input == timecodeLabel))
                {
                    timecodeLabelVM.ItemT.BdrRGB = timecodeLabel.BorderColor;
                    timecodeLabelVM.ItemT.BdrPixWidth = timecodeLabel.BorderThickness;
                }
            }
        }
    }
    #endregion

    #region Shared logic
    /// <summary>
    /// Passes straight through to the provider; callers treat a null result as "no label available"
    /// and stop.
    /// </summary>
    private Label GetNextLabel(LabelType labelType)
    {
        var newLabel = LabelManagerProvider.CreateLabel(labelType);
        return newLabel;
    }
    /// <summary>
    /// Shows the dialog and, only when it is confirmed without apply errors, resyncs the label list
    /// before publishing the add message, so the list already holds the label when it is placed.
    /// </summary>
    private async Task AddLabelToCanvas(object location, AddEditLabelTemplateDialogViewModel aeltdvm, Label label)
    {
        MessageDialogButtons result = await InteractionService.ShowContentDialogAsync(aeltdvm);
        if (result == MessageDialogButtons.Affirmative && !(aeltdvm.HasApplyErrors))
        {
            Parent.LabelsViewModel.SyncLabels();

            LabelViewModel lvm = aeltdvm.LabelViewModel;
            // A location that is not a PortablePoint is sent as null.
            Messenger?.Publish(new LabelAddToCanvasMessage(this, lvm, location as PortablePoint, false));
        }
    }
    #endregion

    #region Create/Edit Label Selection
    [WCCommand("CancelAddLabel")]
    public void CancelAddLabel()
    {
        ShowExistingLabelSelection = false;
        ShowNewLabelSelection = false;
    }
    #endregion

    [WCCommand("Open")]
    public void Open()
    {
        IsEditing = true;
    }
    [WCCommand("Close")]
    public void Close()
    {
        IsEditing = false;
    }
}
