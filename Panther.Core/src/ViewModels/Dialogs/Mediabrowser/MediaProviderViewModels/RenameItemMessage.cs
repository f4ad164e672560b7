/*
 * Carries one FileSystemItem to the subscribers that handle renaming it. The item is set once, in
 * the constructor.
 */
using Panther.Core.Model.Playlists.MediaBrowser;
using MvvmCross.Plugin.Messenger;

namespace Panther.Core.ViewModels.Dialogs.Mediabrowser.MediaProviderViewModels
{
	public class RenameItemMessage : MvxMessage
	{
		public FileSystemItem Item { get; protected set; }

		public RenameItemMessage(object sender, FileSystemItem item)
			: base(sender)
		{
			Item = item;
		}

	}
}
