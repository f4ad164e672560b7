/*
 * Media browser item view model: wraps an item, toggles which actions show (copy, cut, rename,
 * delete), and reports its group.
 */
using Panther.Core.Model.Playlists.MediaBrowser;

namespace Panther.Core.ViewModels.Dialogs.Playlists.MediaBrowser.MediaItemViewModels
{
    public interface IMediaBrowserItemViewModel
    {
        MediaBrowserItem Item { get; }

        bool ShowCopyToInternal { get; set; }
        bool ShowCopyItemToClipboard { get; set; }
        bool ShowCutItemToClipboard { get; set; }
        bool ShowRenameItem { get; set; }
        bool ShowDeleteItem { get; set; }


        /// <summary>
        /// Separate from the Show flags; says whether the item can be added to lists.
        /// </summary>
        bool CanAddToLists { get; set; }

        GroupNamesEnum Group { get; }
    }
}
