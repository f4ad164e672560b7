/*
 * Defines two messages that each carry one Encoder100, one type for discovery and one for removal.
 * A subscriber that handles both types can keep a list of encoders in step.
 */
using Panther.Core.Model;
using MvvmCross.Plugin.Messenger;

namespace Panther.Core.ViewModels.Dialogs.Mediabrowser.MediaProviderViewModels
{
	public class Encoder100RemovedMessage : MvxMessage
	{
		public Encoder100 Item { get; protected set; }

		public Encoder100RemovedMessage(object sender, Encoder100 item)
			: base(sender)
		{
			Item = item;
		}

	}

	public class Encoder100DiscoveredMessage : MvxMessage
	{
		public Encoder100 Item { get; protected set; }

		public Encoder100DiscoveredMessage(object sender, Encoder100 item)
			: base(sender)
		{
			Item = item;
		}
	}
}
