/*
 * Has the same shape as the other item messages: the sender and one FileSystemItem, both set once
 * in the constructor. Only the type differs.
 */
using Panther.Core.Model.Playlists.MediaBrowser;
using MvvmCross.Plugin.Messenger;

namespace Panther.Core.ViewModels.Dialogs.Mediabrowser.MediaProviderViewModels
{
    public class DeleteItemMessage : MvxMessage
    {
        public FileSystemItem Item { get; protected set; }

        public DeleteItemMessage(object sender, FileSystemItem item)
            : base(sender)
        {
            Item = item;
        }

    }
}
