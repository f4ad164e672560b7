namespace Panther.Core.Model.Playlists.MediaBrowser
{
    public class FileSystemItem : MediaBrowserItem
    {
    }
}
