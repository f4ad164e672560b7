/*
 * Initial and reset player state; PlayerState has no initializer, so it reports the enum's default
 * value. Play, resolution, repeat, removal and moving are allowed, while editing is allowed only
 * in standard operating mode, as read when the state is built.
 */
namespace Panther.Core.ViewModels.Dialogs.Playlists.PlayerStates
{
    public class PlayerIdleState : PlayerStateBase
    {
        public override PlayerState PlayerState { get; }

        public PlayerIdleState(PlayerStateBase state) : this(state.PlayerContext)
        {
        }

        public PlayerIdleState(PlayerContext context) : base(context)
        {
            CanPlayAsync = true;
            CanChangeResolutionAsync = true;
            CanChangeRepeatAsync = true;
            CanRemoveSelectedItemsAsync = true;
            CanEditSelectedItemAsync = IsStandardOperatingMode;
            CanMoveItemsAsync = true;
            PlayingText = "stopped";
        }
    }
}
