/*
 * Playing state: pause, stop and both skips are on, and play is off. Removing, moving, inserting
 * and editing queue items are allowed only in standard operating mode, while clearing keeps its
 * true default and goes through the playback confirmation.
 */
namespace Panther.Core.ViewModels.Dialogs.Playlists.PlayerStates
{
    public class PlayerPlayingState : PlayerPlaybackState
    {
        public override PlayerState PlayerState { get; } = PlayerState.Playing;

        public PlayerPlayingState(PlayerStateBase state) : base(state.PlayerContext)
        {
            CanPlayAsync = false;
            CanPauseAsync = true;
            CanStopAsync = true;
            CanSkipForwardsAsync = true;
            CanSkipBackwardsAsync = true;
            CanRemoveSelectedItemsAsync = IsStandardOperatingMode;
            CanMoveItemsAsync = IsStandardOperatingMode;
            CanInsertItemsAsync = IsStandardOperatingMode;
            CanEditSelectedItemAsync = IsStandardOperatingMode;
            PlayingText = "playing";
        }
    }
}
