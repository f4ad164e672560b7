namespace Panther.Core.Model.Playlists.MediaBrowser
{
    public class ImageItem : FileItem
    {
    }
}
