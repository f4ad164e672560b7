/*
 * Meeting state for the preset view: lobby, preset and presenter requests use the shared base
 * behaviour, entering it does nothing, and only incoming values get their own handling.
 */
using Panther.Core.Model;
using System.Threading.Tasks;

namespace Panther.Core.Contexts.MeetingStates
{
  /// <summary>
  /// Preset view; the incoming value is stored as the current preset.
  /// </summary>
  public class PresetState : MeetingStateBase
  {
    /// <summary>
    /// Built from the outgoing state, this takes over only that state's meeting context.
    /// </summary>
    public PresetState(MeetingStateBase state) : this(state.MeetingContext)
    {

    }
    public override MWPMeetingViewState ViewState { get; } = MWPMeetingViewState.Preset;

    public PresetState(MeetingContext context) : base(context)
    {
    }

    protected override async Task OnEnterAsync()
    {

    }
    public override void UpdateValue(string value)
    {
      MeetingContext.DeviceContext.Device.Configuration.Control.SetPropertyFromString(nameof(MeetingControl.PresetCurrent), value);
    }
  }
}
