/*
 * Keeps the label list page in step with the configuration. It builds a view-model collection from
 * the configured labels, leaving out unset, source text and timecode labels, and its commands
 * create text, image and live-source labels through the add/edit dialog. SyncLabels re-reads the
 * configuration, re-raises the availability properties and publishes LabelsListChangedMessage,
 * which LabelsEditorViewModel handles. SyncLabels runs on navigation to the page, on a
 * LabelRemoveMessage and after a confirmed dialog. Start must run first, because it creates
 * LabelViewModels.
 */
using MvvmCross.IoC;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Model;
using Panther.Core.MVVM;
using Panther.Core.Providers;
using Panther.Core.Services;
using Panther.Core.ViewModels;
using Panther.Core.ViewModels.Dialogs;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Panther.Core.Labels.ViewModels;
public class LabelsViewModel : BasePageViewModel
{
    ObservableCollection<Label> _labels;

    bool _showNewLabelSelection;
    MvxSubscriptionToken _labelRemoveMessageToken;

    [MvxInject]
    public ILabelManagerProvider LabelManagerProvider { get; set; }

    public ObservableViewModelCollection<LabelViewModel, Label> LabelViewModels { get; private set; }
    /// <summary>
    /// The `as` checks also exclude subclasses of SourceTextLabel and TimecodeLabel, so those
    /// labels never appear in this list.
    /// </summary>
    private IEnumerable<Label> FilteredForUsedLabels() => ConfigurationService.Configuration.Labels.Where(
        l => l.LabelType != LabelType.NotSet &&
        l as SourceTextLabel == null && 
        l as TimecodeLabel == null);

    public int NumberOfLabels => LabelViewModels.Count;
    public Canvas Canvas { get; set; }
    public override void Start()
    {
        base.Start();
        _labels = new ObservableCollection<Label>(FilteredForUsedLabels());
        // Each label gets a non-editing view model from the provider, which chooses the view model
        // by the label's type.
        LabelViewModels = new ObservableViewModelCollection<LabelViewModel, Label>(_labels,
            l => LabelManagerProvider.CreateLabelViewModel(l.LabelType, new { Label = l, isEditing = false }));

        _labelRemoveMessageToken = Messenger.Subscribe<LabelRemoveMessage>(OnLabelRemovedAsync);
    }
    protected override void OnNavigatingTo()
    {
        base.OnNavigatingTo();
        SyncLabels();
    }
    /// <summary>
    /// Runs synchronously despite its name: a removal simply triggers a full resync.
    /// </summary>
    private void OnLabelRemovedAsync(LabelRemoveMessage message)
    {
        SyncLabels();
    }
    protected override void OnDisposeManaged()
    {
        base.OnDisposeManaged();
        // After disposal LabelViewModels is null, so SyncLabels must not be called again.
        LabelViewModels.Clear();
        LabelViewModels = null;
        Messenger.Unsubscribe<LabelRemoveMessage>(_labelRemoveMessageToken);
    }
    public void SyncLabels()
    {
        // A fresh filtered snapshot of the configuration is handed to Sync, which reconciles the
        // existing view models against it.
        LabelViewModels.Sync(FilteredForUsedLabels().ToList());
        RaisePropertyChanged("CanAddNew");
        RaisePropertyChanged("CanAddNewTextLabel");
        RaisePropertyChanged("CanAddNewLiveSourceLabel");
        RaisePropertyChanged("NumberOfLabels");
        RaisePropertyChanged("NewToolTip");
        // Published last, so editor listeners see the already-synced list and availability.
        Messenger?.Publish(new LabelsListChangedMessage(this));
    }
    #region Create/Edit Label Selection
    public bool ShowNewLabelSelection
    {
        get => _showNewLabelSelection;
        set => SetProperty(ref _showNewLabelSelection, value);
    }

    #region Add New Text Label
    [WCCommand("AddNewTextLabel", nameof(CanAddNewTextLabel))]
    public async Task AddNewTextLabelAsync()
    {
        Label label = CreateLabel(LabelType.Text);
        if (label == null)
            return;
        await AddNewLabel(label);
    }
    public bool CanAddNewTextLabel { get => LabelManagerProvider.HasAvailable1KLabels; }
    #endregion

    #region Add Image Label
    /// <summary>
    /// No can-execute property is named, so image labels have no availability condition here.
    /// </summary>
    [WCCommand("AddNewImageLabel")]
    public async Task AddNewImageLabelAsync()
    {
        Label label = CreateLabel(LabelType.Image);
        if (label == null)
            return;
        await AddNewLabel(label);
    }
    #endregion

    #region Add New Live Source Label
    [WCCommand("AddNewLiveSourceLabel", nameof(CanAddNewLiveSourceLabel))]
    public async Task AddNewLiveSourceLabelAsync()
    {
        Label label = CreateLabel(LabelType.LiveSource);
        if (label == null)
            return;
        await AddNewLabel(label);
    }
    public bool CanAddNewLiveSourceLabel { get => LabelManagerProvider.HasAvailable1KLabels; }
    #endregion

    #region Adding a new label
    /// <summary>
    /// The label is created before the dialog opens; on confirmation the list is only resynced, and
    /// nothing is placed on a canvas.
    /// </summary>
    private async Task AddNewLabel(Label label)
    {
        ShowNewLabelSelection = false;

        AddEditLabelTemplateDialogViewModel aeltdvm = ObjectCreator.CreateAndStart<AddEditLabelTemplateDialogViewModel>(
            new
            {
                Label = label,
                IsEdit = false,
                IsPreview = false
            });
        MessageDialogButtons result = await InteractionService.ShowContentDialogAsync(aeltdvm);

        if (result == MessageDialogButtons.Affirmative && !aeltdvm.HasApplyErrors)
        {
            SyncLabels();
        }
    }
    #endregion

    [WCCommand(nameof(CancelAddLabel))]
    public void CancelAddLabel()
    {
        ShowNewLabelSelection = false;
    }
    #endregion

    public Label CreateLabel(LabelType labelType)
    {
        return LabelManagerProvider.CreateLabel(labelType);
    }
    public bool CanAddNew { get => LabelManagerProvider.HasAnyLabelsAvailable; }
    #region Accessors 
    /// <summary>
    /// Chooses its text from CanAddNew, which is the provider's HasAnyLabelsAvailable.
    /// </summary>
    public string NewToolTip => CanAddNew ? "Add a new label" : "Maximum number of labels reached";
    #endregion

}
/// <summary>
/// Published by SyncLabels; LabelsEditorViewModel re-raises its add and timecode properties when it
/// receives this message.
/// </summary>
public class LabelsListChangedMessage : MvxMessage
{
    public LabelsListChangedMessage(object sender) : base(sender) { }
}
