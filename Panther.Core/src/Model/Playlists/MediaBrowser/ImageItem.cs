/*
 * A stored image file; its queue entry has type Image.
 */
namespace Panther.Core.Model.Playlists.MediaBrowser
{
    public class ImageItem : FileItem
    {
        protected override ActiveItemType ActiveItemType => ActiveItemType.Image;
    }
}
