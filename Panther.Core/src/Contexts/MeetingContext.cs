/*
 * Drives the meeting view as a state machine. Create stores the device context, subscribes to
 * messenger events and enters the lobby state, and Dispose removes every subscription. Requests
 * for lobby, preset, presenter and labels are passed to the current state object, which calls the
 * device state. A view state change or a new configuration replaces the current state with a new
 * state object for the requested view, and GotoViewState also writes the view back to the device
 * control settings. Resolution changes on output 1 refresh all bound properties, including the
 * display size read from the first video output.
 */
using Panther.Core.Contexts.MeetingStates;
using Panther.Core.Devices;
using Panther.Core.Devices.Events;
using Panther.Core.Extensions;
using Panther.Core.Model;
using Panther.Core.MVVM;
using Panther.Core.Services;
using System;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.Plugin.Messenger;

namespace Panther.Core.Contexts
{
  public class MeetingContext : ContextBase<MeetingStateBase>
  {
    public DeviceContext DeviceContext { get; set; }
    public MWPMeetingViewState ViewState => State.ViewState;
    /// <summary>
    /// First video output of the device configuration, or null when there is no configuration or no
    /// output.
    /// </summary>
    public VideoOutputConnector Output => DeviceContext.Device.Configuration?.AllVideoOutputs.FirstOrDefault();
    /// <summary>
    /// Width and height fall back to 0 when Output is null.
    /// </summary>
    public int DisplayWidth => Output?.Resolution.HActive ?? 0;
    public int DisplayHeight => Output?.Resolution.VActive ?? 0;

    public void Create(DeviceContext deviceContext)
    {
      DeviceContext = deviceContext;
      // Messenger is read with ?., so without a messenger every token stays null and no handler is
      // wired.
      _viewstateChangingToken = Messenger?.Subscribe<ViewStateChangingMessage>(OnViewStateChanging);
      _viewstateChangedToken = Messenger?.Subscribe<ViewStateChangedMessage>(OnViewStateChanged);
      _requestLobbyToken = Messenger?.Subscribe<RequestLobbyMessage>(OnRequestLobby);
      _requestPresetToken = Messenger?.Subscribe<RequestPresetMessage>(OnRequestPreset);
      _requestPresenterToken = Messenger?.Subscribe<RequestPresenterMessage>(OnRequestPresenter);
      _configurationChangedToken = Messenger?.Subscribe<ConfigurationChangedMesssage>(OnConfigurationChanged);
      _requestLabelsToken = Messenger?.Subscribe<RequestLabelsMessage>(OnRequestLabels);
      _presetCustomizedToken = Messenger?.Subscribe<PresetCustomizedMessage>(OnPresetCustomized);
      _propertyChangedMessageToken = Messenger?.Subscribe<PropertyChangedMessage>(OnPropertyChangedMessage);

      // Runs after all subscriptions are made and blocks until the lobby state has been entered,
      // so Create returns with State already set.
      ChangeStateAsync(new LobbyState(this), "Create").Wait();
    }

    public void Dispose()
    {
      Messenger?.Unsubscribe<ViewStateChangingMessage>(_viewstateChangingToken);
      Messenger?.Unsubscribe<ViewStateChangedMessage>(_viewstateChangedToken);
      Messenger?.Unsubscribe<RequestLobbyMessage>(_requestLobbyToken);
      Messenger?.Unsubscribe<RequestPresetMessage>(_requestPresetToken);
      Messenger?.Unsubscribe<RequestPresenterMessage>(_requestPresenterToken);
      Messenger?.Unsubscribe<ConfigurationChangedMesssage>(_configurationChangedToken);
      Messenger?.Unsubscribe<RequestLabelsMessage>(_requestLabelsToken);
      Messenger?.Unsubscribe<PresetCustomizedMessage>(_presetCustomizedToken);
      Messenger?.Unsubscribe<PropertyChangedMessage>(_propertyChangedMessageToken);
    }


    /// <summary>
    /// async void handler, so the messenger does not wait for it. A null configuration is ignored;
    /// otherwise the state is rebuilt for the configured view even when it equals the current one.
    /// </summary>
    private async void OnConfigurationChanged(ConfigurationChangedMesssage obj)
    {
      if (obj.Configuration is null)
      {
        return;
      }
      await ForceStateChangeTo(obj.Configuration.Control.ViewState);
    }

    /// <summary>
    /// The state switch is awaited first so that UpdateValue runs on the state for the new view.
    /// The present states override UpdateValue to store the value as PresentCurrent; the base
    /// version ignores it.
    /// </summary>
    private async void OnViewStateChanging(ViewStateChangingMessage obj)
    {
      await GotoViewState(obj.State);
      State.UpdateValue(obj.Value);
    }

    private async void OnViewStateChanged(ViewStateChangedMessage obj)
    {

    }

    /// <summary>
    /// Does nothing when the requested view is already current; otherwise it replaces the state,
    /// then records the view in the device control settings.
    /// </summary>
    public async Task GotoViewState(MWPMeetingViewState state)
    {
      if (state != ViewState)
      {
        await ForceStateChangeTo(state);
        DeviceContext.Device.Configuration.Control.ViewState = state;
      }
    }
    /// <summary>
    /// Builds a fresh state object from the current one, sharing its MeetingContext, and enters it
    /// even if the view is unchanged. A value not listed in the switch leaves State as it is.
    /// </summary>
    protected async Task ForceStateChangeTo(MWPMeetingViewState state)
    {
      switch (state)
      {
        case MWPMeetingViewState.Lobby:
          await ChangeStateAsync(new LobbyState(State), "ForceStateChangeTo");
          break;
        case MWPMeetingViewState.Preset:
          await ChangeStateAsync(new PresetState(State), "ForceStateChangeTo");
          break;
        case MWPMeetingViewState.CustomizePreset:
          await ChangeStateAsync(new CustomizePresetState(State), "ForceStateChangeTo");
          break;
        case MWPMeetingViewState.PresentThumbnails:
          await ChangeStateAsync(new PresentThumbnailsState(State), "ForceStateChangeTo");
          break;
        case MWPMeetingViewState.PresentFullscreen:
          await ChangeStateAsync(new PresentFullscreenState(State), "ForceStateChangeTo");
          break;
      }
    }

    /// <summary>
    /// The tasks returned by these request handlers are not awaited; each handler only starts the
    /// current state's action.
    /// </summary>
    private void OnRequestLobby(RequestLobbyMessage obj)
    {
      State.GotoLobbyAsync();
    }
    private void OnRequestPresenter(RequestPresenterMessage obj)
    {
      // The window number is turned into its letter form, which the present states compare with
      // PresentCurrent.
      State.GotoPresentAsync(obj.Window.Number.ToLetter());
    }
    private void OnRequestPreset(RequestPresetMessage obj)
    {
      State.GotoPresetAsync(obj.Storyboard.Number);
    }
    private void OnRequestLabels(RequestLabelsMessage obj)
    {
      State.SetLabelsAsync(obj.LabelsShow);
    }
    private void OnPresetCustomized(PresetCustomizedMessage obj)
    {
      try
      {
        // Any exception is swallowed, for example when no storyboard has the given number or there
        // are fewer region letters than active regions.
        State.UpdateStoryboardRegion(obj.Preset, obj.Regions);
      }
      catch { }
    }

    private void OnPropertyChangedMessage(PropertyChangedMessage obj)
    {
      if (obj.Sender is VideoOutputConnector on)
      {
        // Only a Resolution change on output number 1 refreshes all properties, so DisplayWidth
        // and DisplayHeight are read again.
        if (on.Number == 1 && obj.PropertyName == nameof(on.Resolution))
        {
          RaiseAllPropertiesChanged();
        }
      }
    }

    /// <summary>
    /// Tokens returned by the subscriptions in Create, kept so that Dispose can release them.
    /// </summary>
    private MvxSubscriptionToken _viewstateChangingToken;
    private MvxSubscriptionToken _viewstateChangedToken;
    private MvxSubscriptionToken _requestLobbyToken;
    private MvxSubscriptionToken _requestPresetToken;
    private MvxSubscriptionToken _requestPresenterToken;
    private MvxSubscriptionToken _configurationChangedToken;
    private MvxSubscriptionToken _requestLabelsToken;
    private MvxSubscriptionToken _presetCustomizedToken;
    private MvxSubscriptionToken _propertyChangedMessageToken;
  }

  public class RequestLobbyMessage : MvxMessage
  {
    public RequestLobbyMessage(object sender) : base(sender)
    {
    }
  }
  /// <summary>
  /// Carries the storyboard whose Number is passed to the state as the preset number.
  /// </summary>
  public class RequestPresetMessage : MvxMessage
  {
    public RequestPresetMessage(object sender, Storyboard storyboard) : base(sender)
    {
      Storyboard = storyboard;
    }
    public Storyboard Storyboard { get; protected set; }
  }
  /// <summary>
  /// Carries the window whose number selects the presenter.
  /// </summary>
  public class RequestPresenterMessage : MvxMessage
  {
    public RequestPresenterMessage(object sender, Window window) : base(sender)
    {
      Window = window;
    }
    public Window Window { get; protected set; }
  }
  public class RequestLabelsMessage : MvxMessage
  {
    public RequestLabelsMessage(object sender, LabelsShow labelsShow) : base(sender)
    {
      LabelsShow = labelsShow;
    }
    public LabelsShow LabelsShow { get; protected set; }
  }
}
