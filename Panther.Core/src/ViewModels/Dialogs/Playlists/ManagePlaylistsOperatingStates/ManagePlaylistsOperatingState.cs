/*
 * Playlist management runs in either standard or synchronised mode.
 */
namespace Panther.Core.ViewModels.Dialogs.Playlists.ManagePlaylistsOperatingStates
{
    public enum ManagePlaylistsOperatingState
    {
        Standard,
        Synchronised
    }
}
