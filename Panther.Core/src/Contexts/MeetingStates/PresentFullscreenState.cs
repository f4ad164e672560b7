/*
 * Meeting state for a presenter shown full screen. Requesting the current presenter again goes
 * back to thumbnails, and requesting another presenter shows that one full screen.
 */
using Panther.Core.Model;
using System.Threading.Tasks;

namespace Panther.Core.Contexts.MeetingStates
{
  public class PresentFullscreenState : MeetingStateBase
  {
    public PresentFullscreenState(MeetingStateBase state) : this(state.MeetingContext)
    {

    }
    public override MWPMeetingViewState ViewState { get; } = MWPMeetingViewState.PresentFullscreen;

    public PresentFullscreenState(MeetingContext context) : base(context)
    {
    }

    /// <summary>
    /// Entering this state needs no extra work.
    /// </summary>
    protected override async Task OnEnterAsync()
    {
    }
    public override async Task GotoPresentAsync(string regionLetter)
    {
      if (regionLetter == MeetingContext.DeviceContext.Device.Configuration.Control.PresentCurrent)
      {
        await MeetingContext.DeviceContext.State.MWPMPresentThumbnailsAsync(regionLetter);
      }
      else
      {
        await MeetingContext.DeviceContext.State.MWPMPresentFullscreenAsync(regionLetter);
      }
    }
    /// <summary>
    /// Stores the incoming value as the current presenter letter, which GotoPresentAsync compares
    /// against.
    /// </summary>
    public override void UpdateValue(string value)
    {
      MeetingContext.DeviceContext.Device.Configuration.Control.SetPropertyFromString(nameof(MeetingControl.PresentCurrent), value);
    }
  }
}
