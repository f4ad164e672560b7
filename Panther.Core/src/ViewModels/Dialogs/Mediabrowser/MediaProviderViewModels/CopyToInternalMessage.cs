/*
 * Wraps one FileSystemItem and its sender in a messenger message. Subscribers tell it apart from
 * the other item messages only by its type.
 */
using Panther.Core.Model.Playlists.MediaBrowser;
using MvvmCross.Plugin.Messenger;

namespace Panther.Core.ViewModels.Dialogs.Mediabrowser.MediaProviderViewModels
{
    public class CopyToInternalMessage : MvxMessage
	{
		public FileSystemItem Item { get; protected set; }

		public CopyToInternalMessage(object sender, FileSystemItem item)
			: base(sender)
		{
			Item = item;
		}

	}
}
