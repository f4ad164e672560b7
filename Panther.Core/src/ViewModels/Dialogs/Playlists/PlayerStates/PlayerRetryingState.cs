/*
 * Retrying state: play is off while stop and both skips stay on. Clearing keeps its true default
 * and goes through the playback confirmation.
 */
namespace Panther.Core.ViewModels.Dialogs.Playlists.PlayerStates
{
    public class PlayerRetryingState : PlayerPlaybackState
    {
        public override PlayerState PlayerState { get; } = PlayerState.Retrying;

        public PlayerRetryingState(PlayerStateBase state) : base(state.PlayerContext)
        {
            CanPlayAsync = false;
            CanStopAsync = true;
            CanSkipForwardsAsync = true;
            CanSkipBackwardsAsync = true;
            PlayingText = "retrying";
        }
    }
}
