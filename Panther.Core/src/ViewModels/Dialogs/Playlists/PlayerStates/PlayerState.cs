/*
 * Playlist player states, from idle, playing and paused to connecting, retrying and stopping.
 */
namespace Panther.Core.ViewModels.Dialogs.Playlists.PlayerStates
{
    public enum PlayerState
    {
        Idle,
        Playing,
        Paused,
        Connecting,
        Configured,
        Disconnecting,
        Retrying,
        Stopping
    }
}
