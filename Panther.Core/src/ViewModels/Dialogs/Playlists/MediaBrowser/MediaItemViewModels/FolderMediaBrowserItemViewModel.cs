/*
 * Represents a folder in the media browser and gives it navigation, clipboard, delete, rename and
 * copy-to-internal commands. Navigate and the file-level commands only publish messages carrying
 * the folder item, so the listeners decide what happens. For both copy and cut, the clipboard text
 * is the folder path, written after a CopyID or CutID marker line.
 */
using Panther.Core.Services;
using Panther.Core.Behaviors;
using Panther.Core.Model.Playlists.MediaBrowser;
using Panther.Core.ViewModels.Dialogs.Mediabrowser.MediaProviderViewModels;

namespace Panther.Core.ViewModels.Dialogs.Playlists.MediaBrowser.MediaItemViewModels
{
    public class FolderMediaBrowserItemViewModel : MediaBrowserItemViewModelBase<FolderItem>, IClipboardItemCopyable, IClipboardItemCutable
    {
        [WCCommand("Navigate")]
        public void Navigate()
        {
            // Publishes without a usage report, unlike the other commands here; a listener does
            // the actual folder change.
            Messenger.Publish(new NavigateToFolderMessage(this, Item));
        }

        /// <summary>
        /// Copy and cut give the same text; only the marker line written before it tells them
        /// apart.
        /// </summary>
        public string CopyToClipboardText()
        {
            return Item.Path;
        }

        public string CutToClipboardText()
        {
            return Item.Path;
        }

        [WCCommand("CopyItemToClipboard")]
        public void CopyItemToClipboard()
        {
            UsageReporting.ReportUsage("FolderMediaBrowserItemViewModel_CopyItemToClipboard", Item.Name + " " + Item.Path);

            ClipboardService.SetText(ClipboardService.CopyID + "\n" + CopyToClipboardText());
        }

        [WCCommand("CutItemToClipboard")]
        public void CutItemToClipboard()
        {
            UsageReporting.ReportUsage("FolderMediaBrowserItemViewModell_CutItemToClipboard", Item.Name + " " + Item.Path);

            ClipboardService.SetText(ClipboardService.CutID + "\n" + CutToClipboardText());
        }

        [WCCommand("DeleteItem")]
        public void DeleteItem()
        {
            UsageReporting.ReportUsage("FolderMediaBrowserItemViewModel_DeleteItem", Item.Name + " " + Item.Path);

            Messenger.Publish(new DeleteItemMessage(this, Item));
        }

        [WCCommand("RenameItem")]
        public void RenameItem()
        {
            UsageReporting.ReportUsage("FolderMediaBrowserItemViewModel_RenameItem", Item.Name + " " + Item.Path);

            Messenger.Publish(new RenameItemMessage(this, Item));
        }

        [WCCommand("CopyToInternal")]
        public void CopyToInternal()
        {
            UsageReporting.ReportUsage("FolderMediaBrowserItemViewModel_CopyToInternal", Item.Name + " " + Item.Path);

            Messenger.Publish(new CopyToInternalMessage(this, Item));
        }

        /// <summary>
        /// Both flags default to true and can be set per folder.
        /// </summary>
        public bool CanCopyToClipboard { get; set; } = true;

        public bool CanCutToClipboard { get; set; } = true;
    }
}
