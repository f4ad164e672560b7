using MvvmCross.Plugin.Messenger;
using Panther.Core.Model;

namespace Panther.Core.ViewModels
{
	/// <summary>
	/// Message that signals that the list of editor items has changed.
	/// </summary>
	public class EditorItemListChangedMessage : MvxMessage
	{
		/// <summary>
		/// Item may be null; subscribers should not assume a specific item changed.
		/// </summary>
		public EditorItemListChangedMessage(object sender, IPlaceableItem item)
			: base(sender)
		{
			Item = item;
		}

		public IPlaceableItem Item
		{
			get; private set;
		}
	}

	/// <summary>
	/// Message that signals that the "Cut To Black" checkbox for an EditorItem has changed.
	/// </summary>
	public class EditorItemCutToBlackChangedMessage : MvxMessage
	{
		/// <summary>
		/// Carries no item, so receivers must re-read the cut-to-black state themselves.
		/// </summary>
		public EditorItemCutToBlackChangedMessage(object sender)
			: base(sender)
		{
		}
	}
}
