/*
 * Browser view model for file system items of unknown type; it adds nothing to its base.
 */
using Panther.Core.Model.Playlists.MediaBrowser;

namespace Panther.Core.ViewModels.Dialogs.Playlists.MediaBrowser.MediaItemViewModels
{
    public class UnknownMediaBrowserItemViewModel : MediaBrowserItemViewModelBase<UnknownFileSystemItem>
    {
        public UnknownMediaBrowserItemViewModel()
        {

        }
    }
}
