/*
 * Message with no payload beyond its sender, asking for playlist details to be shown.
 */
using MvvmCross.Plugin.Messenger;

namespace Panther.Core.ViewModels.Dialogs.Playlists.MediaBrowser.MediaItemViewModels;

public class PlaylistShowDetailsMessage : MvxMessage
{
	public PlaylistShowDetailsMessage(object sender) : base(sender)
	{
	}
}
