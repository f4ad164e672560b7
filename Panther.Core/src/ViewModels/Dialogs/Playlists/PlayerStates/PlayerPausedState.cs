/*
 * Paused state: play and stop are allowed, while clearing the queue and inserting are blocked.
 * CanPauseAsync and the remove, move and edit flags keep their false default.
 */
namespace Panther.Core.ViewModels.Dialogs.Playlists.PlayerStates
{
    public class PlayerPausedState : PlayerPlaybackState
    {
        public override PlayerState PlayerState { get; } = PlayerState.Paused;

        public PlayerPausedState(PlayerStateBase state) : base(state.PlayerContext)
        {
            CanPlayAsync = true;
            CanStopAsync = true;
            CanClearActiveQueueAsync = false;
            CanInsertItemsAsync = false;
            PlayingText = "paused";
        }
    }
}
