/*
 * Base for meeting states. Each state holds the shared MeetingContext and by default forwards
 * lobby, preset and presenter requests to the device state. Subclasses override ViewState and may
 * change how requests and values are handled.
 */
using Panther.Core.Devices.Scoping;
using Panther.Core.Extensions;
using Panther.Core.Model;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Panther.Core.Contexts.MeetingStates
{
  public abstract class MeetingStateBase : StateBase
  {
    /// <summary>
    /// Lets a new state be built from the previous one by taking over its context.
    /// </summary>
    public MeetingStateBase(MeetingStateBase state) : this(state.MeetingContext)
    {

    }
    public abstract MWPMeetingViewState ViewState { get; }
    public bool CanExecuteCommands { get; set; } = true;

    public MeetingStateBase(MeetingContext meetingContext)
    {
      MeetingContext = meetingContext;
    }
    public MeetingContext MeetingContext { get; protected set; }
    public virtual string CommandsMessage { get; set; }

    public virtual async Task GotoLobbyAsync()
    {
      await MeetingContext.DeviceContext.State.MWPMLobbyAsync();
    }

    public virtual async Task GotoPresetAsync(int presetNumber)
    {
      await MeetingContext.DeviceContext.State.MWPMPresetAsync(presetNumber);
    }

    public virtual async Task GotoPresentAsync(string presenterLetter)
    {
      await MeetingContext.DeviceContext.State.MWPMPresentThumbnailsAsync(presenterLetter);
    }

    /// <summary>
    /// Ignores the value by default; the present states override it.
    /// </summary>
    public virtual void UpdateValue(string value)
    {
    }

    public virtual void SetLabelsAsync(LabelsShow value)
    {
      MeetingContext.DeviceContext.Device.Configuration.Control.LabelsShow = value;
    }

    /// <summary>
    /// Reorders a storyboard by swapping video sources so that its i-th active region ends up
    /// showing the window whose letter is regions[i]. Example: with active regions showing A and B
    /// and regions [B, A], step 0 swaps the first region with the region showing B, giving B, A.
    /// Step 1 finds the second region already showing A and swaps it with itself.
    /// </summary>
    public void UpdateStoryboardRegion(int storyboardID, string[] regions)
    {
      using (new SuspendImmediateMode(MeetingContext.DeviceContext.Device))
      {
        // First throws if no storyboard has this number.
        var ss = MeetingContext.DeviceContext.Device.Configuration.Storyboards.First(s => s.Number == storyboardID);

        var i = 0;
        foreach (var region in ss.Regions.Where(r => r.Status == RegionStatus.On))
        {
          // The source is the current active region; i counts active regions only.
          var source = region;
          var destination = ss.Regions.First(r => r.VideoSource.Number.ToLetter() == regions[i]);

          var temp = destination.VideoSource;
          destination.VideoSource = source.VideoSource;
          source.VideoSource = temp;
          i++;
        }
      }
    }
  }
}
