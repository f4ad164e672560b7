namespace Panther.Core.Model.Playlists.MediaBrowser
{
    public class SynchronisedGroupItem : MediaBrowserItem
    {
    }
}
