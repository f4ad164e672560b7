/*
 * Runs the dashboard page, which holds one DashboardViewModel for each configured canvas and an
 * audio properties view model. Start builds these and subscribes to each canvas, so that
 * IsCutAllToBlack is true only while every canvas has CutToBlack set to On. The selected dashboard
 * is taken from the configuration's SelectedVideoWallIndex, receives the child navigation calls,
 * and has its index written back to the configuration. Immediate mode may ask the user to approve
 * a full synchronization, pushes pending changes, and then sets the device to Immediate; disabling
 * it restores the execution mode captured in OnNavigatingTo. Start must run before OnNavigatingTo,
 * because that method indexes the list Start fills, and OnNavigatingFrom disposes and drops every
 * child.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;

using Panther.Core.Devices;
using Panther.Core.Extensions;
using Panther.Core.Model;
using Panther.Core.Networking;
using Panther.Core.Providers;
using Panther.Core.Services;
using Panther.Core.ViewModels.Audio;
using Panther.Core.ViewModels.Dashboard;
using Panther.Core.ViewModels.Dialogs;

namespace Panther.Core.ViewModels
{
  public class DashboardPageViewModel : BasePageViewModel, IDashboardPageViewModel
  {
    public ObservableCollection<DashboardViewModel> DashboardViewModels { get; set; } = [];

    private bool _ignoreIsCutToBlackUpdate;
    public AudioPropertiesViewModel? AudioPropertiesViewModel { get; set; } = null!;

    public override void Start()
    {
      AudioPropertiesViewModel = ObjectCreator.CreateAndStart<AudioPropertiesViewModel>()!;

      foreach (Canvas canvas in ConfigurationService!.Configuration.Canvases)
      {
        // Index is zero-based from the canvas number: canvas 1 gives Index 0. It is later used as
        // a position in DashboardViewModels and stored as SelectedVideoWallIndex.
        DashboardViewModel dashboardViewModel = ObjectCreator.CreateAndStart<DashboardViewModel>(new { Index = canvas.Number - 1 })!;
        dashboardViewModel.Canvas.PropertyChanged += Dvm_PropertyChanged;
        DashboardViewModels.Add(dashboardViewModel);
      }

      // Sets the initial value once all canvases are subscribed.
      DeduceCanvasCutAllToBlack();
    }

    private void Dvm_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
      switch (e.PropertyName)
      {
        case "CutToBlack":
          // Set during ToggleCutAllToBlack: recomputing halfway through the loop would see a mix
          // of updated and pending canvases and could reset the flag.
          if (_ignoreIsCutToBlackUpdate) return;
          DeduceCanvasCutAllToBlack();
          break;
        default:
          break;
      }
    }

    private void DeduceCanvasCutAllToBlack()
    {
      // All returns true on an empty sequence, so with no canvases IsCutAllToBlack is true.
      IsCutAllToBlack = ConfigurationService!.Configuration.Canvases.All(c => c.CutToBlack == CutToBlack.On);
    }

    public void PageLoaded()
    {
      foreach (DashboardViewModel dvm in DashboardViewModels)
        dvm.ViewAppeared();
    }
    protected override void OnNavigatingTo()
    {
      // SelectedVideoWallIndex must be a valid position in DashboardViewModels; otherwise the
      // indexer throws ArgumentOutOfRangeException.
      SelectedDashboardViewModel = DashboardViewModels[ConfigurationService!.Configuration.SelectionState.SelectedVideoWallIndex];
      // Captured before immediate mode is switched on, so DisableImmediateModeAsync can restore
      // it.
      _currentChangeExecutionMode = DeviceManagerService!.DeviceContext.Device.ChangeExecutionMode;

      if (IsInImmediateMode) { EnableImmediateModeAsync().Forget(); }
    }

    protected override void OnNavigatingFrom()
    {
      // DisableImmediateModeAsync returns a completed task, so the mode is restored before the
      // teardown below.
      DisableImmediateModeAsync().Forget();

      // Going through the setter calls NavigatingFrom on the previously selected dashboard.
      SelectedDashboardViewModel = null!;
      foreach (DashboardViewModel dvm in DashboardViewModels)
      {
        dvm.Canvas.PropertyChanged -= Dvm_PropertyChanged;
        dvm.Dispose();
      }
      DashboardViewModels!.Clear();
      // After this, PageLoaded, OnNavigatingTo and ToggleCutAllToBlack would throw
      // NullReferenceException on this instance.
      DashboardViewModels = null!;

      AudioPropertiesViewModel!.Dispose();
      AudioPropertiesViewModel = null!;
    }

    private DashboardViewModel _selectedDashboardViewModel = null!;

    public DashboardViewModel SelectedDashboardViewModel
    {
      get { return _selectedDashboardViewModel; }
      set
      {
        // Prevents repeated NavigatingTo calls and usage reports when the same dashboard is
        // selected again.
        if (value == _selectedDashboardViewModel)
          return;

        _selectedDashboardViewModel?.NavigatingFrom();
        _selectedDashboardViewModel = value;
        _selectedDashboardViewModel?.NavigatingTo();

        if (_selectedDashboardViewModel != null)
        {
          ConfigurationService!.Configuration.SelectionState.SelectedVideoWallIndex = _selectedDashboardViewModel.Index;
        }

        // Reported even when the selection is cleared, with a null canvas number.
        UsageReporting!.ReportUsage("Dashboard_SelectedVideoWall", _selectedDashboardViewModel?.Canvas.Number.ToString()!);
        // Raises change notifications for every property, so all bindings re-read after a
        // selection change.
        this.RaiseAllPropertiesChanged();
      }
    }

    #region Cut To Black

    private bool _cutToBlackEnabled;

    public bool IsCutAllToBlack
    {
      get
      {
        return _cutToBlackEnabled;
      }
      set
      {
        _cutToBlackEnabled = value;
        RaisePropertyChanged(() => IsCutAllToBlack);
      }
    }

    [WCCommand("CutAllToBlack")]
    public void ToggleCutAllToBlack()
    {
      // Logs the value held before it is toggled.
      UsageReporting!.ReportUsage("Dashboard_CutAllToBlack", $"{IsCutAllToBlack}");
      try
      {
        _ignoreIsCutToBlackUpdate = true;
        IsCutAllToBlack = !IsCutAllToBlack;

        foreach (DashboardViewModel dvm in DashboardViewModels)
        {
          dvm.SetCutToBlack(IsCutAllToBlack);
        }
      }
      finally
      {
        // Resetting in finally means an exception from SetCutToBlack cannot leave canvas updates
        // permanently ignored.
        _ignoreIsCutToBlackUpdate = false;
      }
    }

    #endregion

    #region Immediate Mode

    public bool IsImmediateModeAvailable => DeviceManagerService!.DeviceContext.State.IsImmediateModeAvailable;

    private ChangeExecutionMode _currentChangeExecutionMode;

    /// <summary>
    /// Specifies whether the player is in Immediate mode or not. Needed for OneWay Streaming.
    /// </summary>
    public bool IsInImmediateMode
    {
      // Backed by the application settings, not by a field of this page.
      get { return Application.ApplicationSettings.DashboardExecutionMode == DashboardExecutionMode.Immediate; }
      set
      {
        Application.ApplicationSettings.DashboardExecutionMode = value ? DashboardExecutionMode.Immediate : DashboardExecutionMode.Synchronised;
        // Neither call is awaited. If the user declines or the push fails,
        // EnableImmediateModeAsync sets this property to false, which runs the setter again and
        // restores the captured mode.
        if (value)
          EnableImmediateModeAsync();
        else
          DisableImmediateModeAsync();

        RaisePropertyChanged(() => IsInImmediateMode);
      }
    }

    /// <summary>
    /// The same test that CheckFullSyncRequiredAsync uses to decide whether to prompt.
    /// </summary>
    public bool IsFullSyncRequired => DeviceManagerService!.DeviceContext.Device.Connection.State == ConnectionState.Open
     && DeviceManagerService.DeviceContext.Device.SynchronizationMode == SynchronizationMode.SyncAll;

    public async Task EnableImmediateModeAsync()
    {
      try
      {
        // Throws OperationCanceledException when the user declines, which skips the push and the
        // mode change.
        await CheckFullSyncRequiredAsync();

        UsageReporting!.ReportUsage("Dashboard_EnableImmediateMode", "");
        // The push runs when a full sync is required or when the change list still has entries.
        if (IsFullSyncRequired || DeviceManagerService!.DeviceContext.Device.ChangeListCount > 0)
        {
          await TakeAsync();
        }

        DeviceManagerService!.DeviceContext.Device.ChangeExecutionMode = ChangeExecutionMode.Immediate;
      }
      catch (OperationCanceledException)
      {
        IsInImmediateMode = false;
      }
    }

    public Task DisableImmediateModeAsync()
    {
      UsageReporting!.ReportUsage("Dashboard_DisableImmediateMode", "");
      // If OnNavigatingTo has not run, this writes the enum's default value.
      DeviceManagerService!.DeviceContext.Device.ChangeExecutionMode = _currentChangeExecutionMode;

      return Task.FromResult((object)null!);
    }

    private async Task CheckFullSyncRequiredAsync()
    {
      if (DeviceManagerService!.DeviceContext.Device.Connection.State == ConnectionState.Open
     && DeviceManagerService.DeviceContext.Device.SynchronizationMode == SynchronizationMode.SyncAll)
      {
        DialogSettings settings = new DialogSettings();
        settings.AffirmativeButtonText = "Yes, send configuration now";
        settings.NegativeButtonText = "No, not yet";
        var buttonResponse = await InteractionService!.ShowContentDialogAsync("Full Synchronization Required!", "Before we can continue in Immediate Mode we need to\nsynchronize the active Configuration with your Device.", MessageDialogOptions.AffirmativeAndNegative, settings);
        // Any answer other than Affirmative, including closing the dialog, cancels the switch.
        if (buttonResponse != MessageDialogButtons.Affirmative)
        {
          throw new OperationCanceledException();
        }
      }
    }


    private async Task TakeAsync()
    {
      try
      {
        // A push failure cancels the switch to immediate mode.
        await DeviceManagerService!.DeviceContext.State.PushAsync();
      }
      catch (Exception ex) when (ex is not OperationCanceledException)
      {
        // The original exception is kept as the inner exception, so its cause is not lost.
        throw new OperationCanceledException(ex.Message, ex);
      }
    }
    #endregion
  }
}
