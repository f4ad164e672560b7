/*
 * Treats an image file as a file browser item whose clipboard text, for copy and for cut alike, is
 * the image's path.
 */
using Panther.Core.Model.Playlists.MediaBrowser;

namespace Panther.Core.ViewModels.Dialogs.Playlists.MediaBrowser.MediaItemViewModels
{
    public class ImageMediaBrowserItemViewModel : FileMediaBrowserItemViewModel<ImageItem>
    {
        public override string CopyToClipboardText()
        {
            return Item.Path;
        }

        public override string CutToClipboardText()
        {
            return Item.Path;
        }
    }
}
