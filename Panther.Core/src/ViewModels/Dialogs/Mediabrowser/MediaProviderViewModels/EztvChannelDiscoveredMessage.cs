/*
 * Passes one discovered EztvChannel and its sender through the messenger. The item is fixed once
 * the constructor sets it.
 */
using MvvmCross.Plugin.Messenger;
using Panther.Core.Model;

namespace Panther.Core.ViewModels.Dialogs.Mediabrowser.MediaProviderViewModels
{
	public class EztvChannelDiscoveredMessage : MvxMessage
	{
		public EztvChannel Item { get; protected set; }

		public EztvChannelDiscoveredMessage(object sender, EztvChannel item)
			: base(sender)
		{
			Item = item;
		}
	}
}
