namespace Panther.Core.Model.Playlists.MediaBrowser
{
    public class FolderItem : FileSystemItem
    {
    }
}
