/*
 * State used while a preset is customized from the front panel. It blocks commands and supplies a
 * message explaining why.
 */
using Panther.Core.Model;

namespace Panther.Core.Contexts.MeetingStates
{
  public class CustomizePresetState : MeetingStateBase
  {
    public CustomizePresetState(MeetingStateBase state) : this(state.MeetingContext)
    {
    }

    public override MWPMeetingViewState ViewState { get; } = MWPMeetingViewState.CustomizePreset;

    public CustomizePresetState(MeetingContext context) : base(context)
    {
      CommandsMessage = "You're using the buttons of the front panel to customize a preset. While you're doing that, you can't enter the lobby, select a preset, or select a presenter.";
      // Commands stay disabled for as long as this state is current.
      CanExecuteCommands = false;
    }
  }
}
