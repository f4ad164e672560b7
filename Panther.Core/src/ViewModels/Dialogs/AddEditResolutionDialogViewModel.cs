using MvvmCross.IoC;
using Panther.Core.Model;
using Panther.Core.Services;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;

namespace Panther.Core.ViewModels.Dialogs;

/// <summary>
/// View model for the add/edit resolution dialog with multiple timing calculation algorithms
/// </summary>
public class AddEditResolutionDialogViewModel : MessageDialogViewModel
{
    /// <summary>
    /// Collection of timing view models for different calculation methods
    /// </summary>
    private ObservableCollection<TimingViewModel> _timingViewModels = new ObservableCollection<TimingViewModel>();

    /// <summary>
    /// The resolution being edited or created
    /// </summary>
    private Resolution _resolution;

    /// <summary>
    /// Currently selected timing calculation method
    /// </summary>
    private TimingViewModel _selectedTimingViewModel;

    /// <summary>
    /// Gets or sets the resolution manager service
    /// </summary>
    [MvxInject]
    public IResolutionManagerProvider ResolutionManager { get; set; }

    /// <summary>
    /// Gets or sets the resolution being edited or created
    /// </summary>
    public Resolution Resolution
    {
        get { return _resolution; }
        set
        {
            if (_resolution is not null)
            {
                // This removes a new lambda instance, not the one that was added, so the earlier
                // handler stays attached to the old resolution.
                _resolution.ErrorsChanged -= (s, e) => SyncErrors(s, e);
            }
            _resolution = value;
            // Changes in the resolution's validation refresh the dialog's error state and the
            // affirmative button. Assigning null throws here.
            _resolution.ErrorsChanged += (s, e) => SyncErrors(s, e);
            RaisePropertyChanged(nameof(Resolution));
        }
    }

    /// <summary>
    /// Gets or sets whether changes should be automatically saved to the device
    /// </summary>
    public bool AutoSave { get; set; }

    /// <summary>
    /// Gets or sets whether this is editing an existing resolution
    /// </summary>
    public bool Editing { get; set; }

    /// <summary>
    /// Synchronizes error notifications between resolution and timing view models
    /// </summary>
    /// <param name="s">Event source</param>
    /// <param name="e">Error changed event arguments</param>
    private void SyncErrors(object s, DataErrorsChangedEventArgs e)
    {
        // These properties all derive from the error state, so bindings to them must be refreshed
        // together.
        RaisePropertyChanged(nameof(HasErrors));
        RaisePropertyChanged(nameof(CurrentErrors));
        RaisePropertyChanged(nameof(NoErrors));
        RaisePropertyChanged(nameof(CanExecuteAffirmative));
    }

    /// <summary>
    /// Gets or sets the currently selected timing calculation method
    /// </summary>
    public TimingViewModel SelectedTimingViewModel
    {
        get { return _selectedTimingViewModel; }
        set
        {
            if (_selectedTimingViewModel is not null)
            {
                _selectedTimingViewModel.ErrorsChanged -= (s, e) => SyncErrors(s, e);
            }

            // The value is recorded before the field changes, so the report shows both the
            // previous and the new selection.
            UsageReporting.ReportUsage("AddEditResolutionDialog_SelectedTimingViewModel", $"{_selectedTimingViewModel} {value}");
            _selectedTimingViewModel = value;
            _selectedTimingViewModel.ErrorsChanged += (s, e) => SyncErrors(s, e);

            // SwitchTo runs before ApplyTiming, so the chosen method is active before it writes
            // its timing into the shared resolution.
            _selectedTimingViewModel.SwitchTo();
            _selectedTimingViewModel.ApplyTiming();

            // This attaches another handler to the resolution each time the selection changes.
            // SyncErrors only raises notifications, so running it more than once is repeated work
            // rather than a change in state.
            _resolution.ErrorsChanged += (s, e) => SyncErrors(s, e);
            RaisePropertyChanged(nameof(SelectedTimingViewModel));
        }
    }

    /// <summary>
    /// Gets or sets the collection of available timing calculation methods
    /// </summary>
    public ObservableCollection<TimingViewModel> TimingViewModels
    {
        get { return _timingViewModels; }
        set { _timingViewModels = value; }
    }

    /// <summary>
    /// Initializes the dialog for creating or editing a resolution with available timing methods
    /// </summary>
    /// <param name="resolution">The resolution to edit or create</param>
    /// <param name="editing">True if editing existing resolution, false if creating new one</param>
    /// <param name="autoSave">True to automatically save changes to the device</param>
    public void Create(Resolution resolution, bool editing, bool autoSave)
    {
        Resolution = resolution;
        AutoSave = autoSave;
        Editing = editing;
        // Example: editing resolution 3 on a device that supports custom outputs gives "Edit Input
        // or Output Custom Resolution 3".
        Title = $"{(editing ? "Edit" : "Add") } Input {(ResolutionManager.SupportsCustomOutputResolutions ? "or Output " : "")}Custom Resolution {resolution.Number}";
        ButtonOptions = MessageDialogOptions.AffirmativeAndNegative;
        // Manual timing always comes first, and line 406 selects index 0, so Manual is the
        // default. The LED output method is offered only when the device supports custom output
        // resolutions.
        TimingViewModels.Add(new ManualTimingViewModel(Resolution));
        if (ResolutionManager.SupportsCustomOutputResolutions)
        {
            TimingViewModels.Add(ResolutionManager.CreateLEDOutputTimingViewModel(Resolution));
        }
        TimingViewModels.Add(new CVTStandardTimingViewModel(Resolution));
        TimingViewModels.Add(new CVTReducedBlankingTimingViewModel(Resolution));
        TimingViewModels.Add(new DMTTimingViewModel(Resolution));
        TimingViewModels.Add(new CEATimingViewModel(Resolution));
        // Resolution must be set before this line, because the setter for the selection subscribes
        // to _resolution and HasErrors reads it.
        SelectedTimingViewModel = TimingViewModels[0];

        // The notice is shown only when auto-save is on and the device state reports that it can
        // disconnect.
        if (AutoSave && DeviceManagerService.DeviceContext.State.CanDisconnectAsync)
        {
            ButtonBarContent = new InformationButtonBarContent { Text = "Resolution will be automatically saved to your device" };
        }
    }

    /// <summary>
    /// Gets whether either the resolution or selected timing has validation errors
    /// </summary>
    public bool HasErrors => _resolution.HasErrors || SelectedTimingViewModel.HasErrors;

    /// <summary>
    /// Gets whether there are no validation errors
    /// </summary>
    public bool NoErrors => !HasErrors;

    /// <summary>
    /// Gets the current validation error messages
    /// </summary>
    public string CurrentErrors => _resolution.CurrentErrors;

    /// <summary>
    /// Copies the resolution details to the system clipboard
    /// </summary>
    [WCCommand("CopyToClipboard")]
    public void CopyToClipboard()
    {
        UsageReporting.ReportUsage("AddEditResolutionDialog_CopyToClipboard", $"{Resolution.Number} {Resolution.Name}");
        ClipboardService.SetText(DetailedResolutionInfo.FromResolution(Resolution).ToString());
    }

    /// <summary>
    /// Gets the text for the affirmative button ("Add" or "Update")
    /// </summary>
    public override string AffirmativeButtonText
    {
        get
        {
            return Editing ? "Update" : "Add";
        }
    }

    /// <summary>
    /// Gets whether the affirmative action can be executed (requires no validation errors)
    /// </summary>
    public override bool CanExecuteAffirmative
    {
        get { return NoErrors; }
    }

    /// <summary>
    /// Handles the affirmative response by reporting usage and proceeding with dialog close
    /// </summary>
    /// <returns>A task representing the asynchronous operation</returns>
    protected override Task OnAffirmativeAsync()
    {
        UsageReporting.ReportUsage("AddEditResolutionDialog_Update", $"{Resolution.Number} {Resolution.Name}");
        return base.OnAffirmativeAsync();
    }

    /// <summary>
    /// Handles the negative response by reporting usage and proceeding with dialog close
    /// </summary>
    /// <returns>A task representing the asynchronous operation</returns>
    protected override Task OnNegativeAsync()
    {
        UsageReporting.ReportUsage("AddEditResolutionDialog_Cancel", $"{Resolution.Number} {Resolution.Name}");
        return base.OnNegativeAsync();
    }
}
