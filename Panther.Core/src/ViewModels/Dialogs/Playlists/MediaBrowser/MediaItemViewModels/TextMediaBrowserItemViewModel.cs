using Panther.Core.Model.Playlists.MediaBrowser;

namespace Panther.Core.ViewModels.Dialogs.Playlists.MediaBrowser.MediaItemViewModels
{
    /// <summary>
    /// Text file item (a plain FileItem); copy and cut both put its path on the clipboard.
    /// </summary>
    public class TextMediaBrowserItemViewModel : FileMediaBrowserItemViewModel<FileItem>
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
