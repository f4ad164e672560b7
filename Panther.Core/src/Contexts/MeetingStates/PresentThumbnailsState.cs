/*
 * Meeting state for presenter thumbnails. Requesting the presenter that is already current
 * switches it to full screen; any other letter is sent on as a thumbnails request.
 */
using Panther.Core.Model;
using System.Threading.Tasks;

namespace Panther.Core.Contexts.MeetingStates
{
  public class PresentThumbnailsState : MeetingStateBase
  {
    public PresentThumbnailsState(MeetingStateBase state) : this(state.MeetingContext)
    {

    }
    public override MWPMeetingViewState ViewState { get; } = MWPMeetingViewState.PresentThumbnails;

    public PresentThumbnailsState(MeetingContext context) : base(context)
    {
    }

    protected override async Task OnEnterAsync()
    {
    }

    public override async Task GotoPresentAsync(string regionLetter)
    {
      if (regionLetter == MeetingContext.DeviceContext.Device.Configuration.Control.PresentCurrent)
      {
        await MeetingContext.DeviceContext.State.MWPMPresentFullscreenAsync(regionLetter);
      }
      else
      {
        await MeetingContext.DeviceContext.State.MWPMPresentThumbnailsAsync(regionLetter);
      }
    }
    /// <summary>
    /// Stores the value from a view state change as PresentCurrent, which decides the toggle in
    /// GotoPresentAsync.
    /// </summary>
    public override void UpdateValue(string value)
    {
      MeetingContext.DeviceContext.Device.Configuration.Control.SetPropertyFromString(nameof(MeetingControl.PresentCurrent), value);
    }
  }
}
