/*
 * Message asking listeners to show sync group details; it carries only its sender.
 */
using MvvmCross.Plugin.Messenger;
using Panther.Core.Model.Playlists.MediaBrowser;

namespace Panther.Core.ViewModels.Dialogs.Playlists.MediaBrowser.MediaItemViewModels
{
    public class SyncGroupShowDetailsMessage : MvxMessage
	{
		public SyncGroupShowDetailsMessage(object sender) : base(sender)
		{

		}

	}
}
