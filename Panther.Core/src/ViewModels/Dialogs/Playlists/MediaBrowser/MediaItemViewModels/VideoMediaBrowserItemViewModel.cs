/*
 * Browser view model for video files. Copying and cutting both put the file's path on the
 * clipboard.
 */
using Panther.Core.Model.Playlists.MediaBrowser;

namespace Panther.Core.ViewModels.Dialogs.Playlists.MediaBrowser.MediaItemViewModels
{
    public class VideoMediaBrowserItemViewModel : FileMediaBrowserItemViewModel<VideoItem>
    {
        public VideoMediaBrowserItemViewModel()
        {

        }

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
