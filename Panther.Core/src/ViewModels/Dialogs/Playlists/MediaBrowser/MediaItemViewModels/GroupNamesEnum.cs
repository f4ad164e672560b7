/*
 * Groups a media browser item as discovered or saved.
 */
namespace Panther.Core.ViewModels.Dialogs.Playlists.MediaBrowser.MediaItemViewModels
{
    public enum GroupNamesEnum
    {
        Discovered,
        Saved
    }
}
