namespace Panther.Core.Model.Playlists.MediaBrowser
{
    public class UnknownFileSystemItem : FileSystemItem
    {
    }
}
