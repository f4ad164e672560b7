/*
 * Disconnecting state: of play, stop and the two skips only stop is enabled, and the player text
 * reads "disconnecting".
 */
namespace Panther.Core.ViewModels.Dialogs.Playlists.PlayerStates
{
    public class PlayerDisconnectingState : PlayerStateBase
    {
        public override PlayerState PlayerState { get; } = PlayerState.Disconnecting;

        public PlayerDisconnectingState(PlayerStateBase state) : base(state.PlayerContext)
        {
            CanPlayAsync = false;
            CanStopAsync = true;
            CanSkipForwardsAsync = false;
            CanSkipBackwardsAsync = false;
            PlayingText = "disconnecting";
        }
    }
}
