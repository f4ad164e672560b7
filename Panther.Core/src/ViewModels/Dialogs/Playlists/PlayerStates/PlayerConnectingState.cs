/*
 * Connecting state: play is refused while stop and both skips stay enabled; every other flag keeps
 * the base default.
 */
namespace Panther.Core.ViewModels.Dialogs.Playlists.PlayerStates
{
    public class PlayerConnectingState : PlayerStateBase
    {
        public override PlayerState PlayerState { get; } = PlayerState.Connecting;

        public PlayerConnectingState(PlayerStateBase state) : base(state.PlayerContext)
        {
            CanPlayAsync = false;
            CanStopAsync = true;
            CanSkipForwardsAsync = true;
            CanSkipBackwardsAsync = true;
            PlayingText = "connecting";
        }
    }
}
