/*
 * Configured player state: play, stop and changing repeat are allowed, skipping in either
 * direction is not, and the player text reads "finished".
 */
namespace Panther.Core.ViewModels.Dialogs.Playlists.PlayerStates
{
    public class PlayerConfiguredState : PlayerStateBase
    {
        public override PlayerState PlayerState { get; } = PlayerState.Configured;

        public PlayerConfiguredState(PlayerStateBase state) : base(state.PlayerContext)
        {
            CanPlayAsync = true;
            CanStopAsync = true;
            CanSkipForwardsAsync = false;
            CanSkipBackwardsAsync = false;
            CanChangeRepeatAsync = true;
            PlayingText = "finished";
        }
    }
}
