/*
 * Carries one IPStreamItem to the subscribers that handle removing it. As with the edit message,
 * only its type differs.
 */
using MvvmCross.Plugin.Messenger;
using Panther.Core.Model.Playlists.MediaBrowser;

namespace Panther.Core.ViewModels.Dialogs.Mediabrowser.MediaProviderViewModels
{
    public class IPStreamRemoveMessage : MvxMessage
	{
		public IPStreamItem Item { get; protected set; }

		public IPStreamRemoveMessage(object sender, IPStreamItem item)
			: base(sender)
		{
			Item = item;
		}

	}
}
