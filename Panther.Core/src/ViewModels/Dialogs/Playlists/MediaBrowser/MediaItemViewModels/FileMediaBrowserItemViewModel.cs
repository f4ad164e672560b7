/*
 * Gives file items in the media browser their shared commands: copy and cut to the clipboard,
 * delete, rename and copy to internal storage. Each command first reports usage with the item's
 * name and path. The clipboard commands write text directly, while delete, rename and
 * copy-to-internal only publish a message carrying the item and leave the file work to whoever
 * handles it. Subclasses supply the clipboard text.
 */
using Panther.Core.Services;
using Panther.Core.Behaviors;
using Panther.Core.Model.Playlists.MediaBrowser;
using Panther.Core.ViewModels.Dialogs.Mediabrowser.MediaProviderViewModels;

namespace Panther.Core.ViewModels.Dialogs.Playlists.MediaBrowser.MediaItemViewModels
{
    public abstract class FileMediaBrowserItemViewModel<T> : MediaBrowserItemViewModelBase<T>, IClipboardItemCopyable, IClipboardItemCutable where T : FileSystemItem
    {
        public abstract string CopyToClipboardText();

        public abstract string CutToClipboardText();

        [WCCommand("CopyItemToClipboard")]
        public void CopyItemToClipboard()
        {
            UsageReporting.ReportUsage("FileMediaBrowserItemViewModel_CopyItemToClipboard", Item.Name + " " + Item.Path);

            // The clipboard gets the CopyID marker, a newline, then the subclass text;
            // CutItemToClipboard uses CutID in the same layout.
            ClipboardService.SetText(ClipboardService.CopyID + "\n" + CopyToClipboardText());
        }

        [WCCommand("CutItemToClipboard")]
        public void CutItemToClipboard()
        {
            UsageReporting.ReportUsage("FileMediaBrowserItemViewModel_CutItemToClipboard", Item.Name + " " + Item.Path);

            ClipboardService.SetText(ClipboardService.CutID + "\n" + CutToClipboardText());
        }

        [WCCommand("DeleteItem")]
        public void DeleteItem()
        {
            UsageReporting.ReportUsage("FileMediaBrowserItemViewModel_DeleteItem", Item.Name + " " + Item.Path);

            Messenger.Publish(new DeleteItemMessage(this, Item));
        }

        [WCCommand("RenameItem")]
        public void RenameItem()
        {
            UsageReporting.ReportUsage("FileMediaBrowserItemViewModel_RenameItem", Item.Name + " " + Item.Path);

            Messenger.Publish(new RenameItemMessage(this, Item));
        }

        [WCCommand("CopyToInternal")]
        public void CopyToInternal()
        {
            UsageReporting.ReportUsage("FileMediaBrowserItemViewModel_CopyToInternal", Item.Name + " " + Item.Path);

            Messenger.Publish(new CopyToInternalMessage(this, Item));
        }

        /// <summary>
        /// Both flags start true and are settable, so clipboard actions can be switched off per
        /// item.
        /// </summary>
        public bool CanCopyToClipboard { get; set; } = true;

        public bool CanCutToClipboard { get; set; } = true;
    }
}
