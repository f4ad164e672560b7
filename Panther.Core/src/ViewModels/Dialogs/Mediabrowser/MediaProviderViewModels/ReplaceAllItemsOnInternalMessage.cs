/*
 * Unlike the item messages, this one carries a whole FileContentProvider rather than a single
 * item. A subscriber gets the provider itself to act on.
 */
using Panther.Core.Devices.Playlists.ContentProviders;
using MvvmCross.Plugin.Messenger;

namespace Panther.Core.ViewModels.Dialogs.Mediabrowser.MediaProviderViewModels
{
	public class ReplaceAllItemsOnInternalMessage : MvxMessage
	{
		public FileContentProvider Provider { get; protected set; }

		public ReplaceAllItemsOnInternalMessage(object sender, FileContentProvider provider)
			: base(sender)
		{
			Provider = provider;
		}
	}
}
