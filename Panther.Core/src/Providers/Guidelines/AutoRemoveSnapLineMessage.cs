using MvvmCross.Plugin.Messenger;
using Panther.Core.Model;

namespace Panther.Core.Providers.Guidelines
{
	/// <summary>
	/// Sent when an edit occurs that attempts to add too many video guidelines
	/// </summary>
	public class AutoRemoveSnapLineMessage : MvxMessage
	{
		/// <summary>
		/// The sender is passed to the MvxMessage base, so subscribers can tell which object raised
		/// the notice.
		/// </summary>
		public AutoRemoveSnapLineMessage(object sender)
			: base(sender) { }
	}
}
