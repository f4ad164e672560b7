/*
 * Message that carries the FolderItem to navigate to, published with its sender through the
 * MvvmCross messenger.
 */
using MvvmCross.Plugin.Messenger;
using Panther.Core.Model.Playlists.MediaBrowser;

namespace Panther.Core.ViewModels.Dialogs.Playlists.MediaBrowser.MediaItemViewModels;

public class NavigateToFolderMessage : MvxMessage
{
	public FolderItem Item { get; private set; }

	public NavigateToFolderMessage(object sender, FolderItem item) : base(sender)
	{
		Item = item;
	}
}
