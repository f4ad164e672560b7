/*
 * Player states; Idle is zero, so a new status reads Idle.
 */
namespace Panther.Core.Model.Playlists
{
    public enum PlayerStatus
    {
        Idle,
        Playing,
        Paused,
        Connecting,
        Configured,
        Disconnecting,
        Retrying,
        Stopping,
    }
}
