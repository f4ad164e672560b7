/*
 * Meeting state for the lobby, keeping all of the base behavior.
 */
using Panther.Core.Model;

namespace Panther.Core.Contexts.MeetingStates
{
  public class LobbyState : MeetingStateBase
  {
    /// <summary>
    /// Has no initializer, so it returns the enum's default value.
    /// </summary>
    public override MWPMeetingViewState ViewState { get; }

    public LobbyState(MeetingStateBase state) : this(state.MeetingContext)
    {

    }

    public LobbyState(MeetingContext context) : base(context)
    {
    }
  }
}
