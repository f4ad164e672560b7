namespace Panther.Core.Model.Playlists.MediaBrowser
{
    public class IPStreamItem : MediaBrowserItem
    {
    }
}
