/*
 * Stopping state: play, stop and both skips are all off, so the context ignores those requests
 * until another state is entered, and the player text reads "stopping".
 */
namespace Panther.Core.ViewModels.Dialogs.Playlists.PlayerStates
{
    public class PlayerStoppingState : PlayerStateBase
    {
        public PlayerStoppingState(PlayerStateBase state) : this(state.PlayerContext)
        {
        }

        public override PlayerState PlayerState { get; } = PlayerState.Stopping;

        public PlayerStoppingState(PlayerContext context) : base(context)
        {
            CanPlayAsync = false;
            CanStopAsync = false;
            CanSkipForwardsAsync = false;
            CanSkipBackwardsAsync = false;
            PlayingText = "stopping";
        }
    }
}
