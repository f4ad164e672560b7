namespace Panther.Core.Model.Playlists.MediaBrowser
{
    public class Encoder100Item : MediaBrowserItem
    {
    }
}
