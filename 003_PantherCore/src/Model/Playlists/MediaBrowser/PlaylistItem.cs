namespace Panther.Core.Model.Playlists.MediaBrowser
{
    public class PlaylistItem : MediaBrowserItem
    {
    }
}
