/*
 * Defines MvvmCross messenger payloads that carry editor item events from a publisher to
 * subscribers: rotation, deletion, selection, position, edge blend, z-order, bezel and parent
 * changes. Each message passes its sender to MvxMessage and stores the event data in properties
 * that the constructor sets. Some messages carry the model item (IPlaceableItem) and others carry
 * EditorItemViewModel instances, so a subscriber must know which one it receives.
 */
using System;
using System.Collections.Generic;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Model;
using Panther.Core.ViewModels;

namespace Panther.Core.ViewModels
{
	public class EditorItemRotationChangedMessage : MvxMessage
	{
		public EditorItemRotationChangedMessage(object sender, IPlaceableItem item)
			: base(sender)
		{
			Item = item;
		}

		public IPlaceableItem Item { get; private set; }
	}

	public class EditorItemDeletedMessage : MvxMessage
	{
		public EditorItemDeletedMessage(object sender, IPlaceableItem item)
			: base(sender)
		{
			Item = item;
		}

		public IPlaceableItem Item { get; private set; }
	}

	public class EditorItemSelectionChangingMessage : MvxMessage
	{
		/// <summary>
		/// OldItems and NewItems default to null, so subscribers must check for null rather than
		/// expect empty lists. Action tells which kind of selection change is under way.
		/// </summary>
		public EditorItemSelectionChangingMessage(object sender, SelectionChangedAction action, IList<EditorItemViewModel> oldItems = null, IList<EditorItemViewModel> newItems = null)
			: base(sender)
		{
			OldItems = oldItems;
			NewItems = newItems;
			Action = action;
		}

		public IList<EditorItemViewModel> OldItems { get; set; }

		public IList<EditorItemViewModel> NewItems { get; set; }

		public SelectionChangedAction Action { get; set; }
	}

	public class EditorItemSelectionChangedMessage : MvxMessage
	{
		public EditorItemSelectionChangedMessage(object sender, IList<EditorItemViewModel> oldItems, IList<EditorItemViewModel> newItems)
			: base(sender)
		{
			OldItems = oldItems;
			NewItems = newItems;
		}

		public IList<EditorItemViewModel> OldItems { get; set; }
		public IList<EditorItemViewModel> NewItems { get; set; }
	}

	public class EditorItemPositionChangedMessage : MvxMessage
	{
		/// <summary>
		/// The coordinates default to 0, so a message built without them looks the same as one
		/// placed at the origin. EditorItemViewModel ignores messages whose Item is not its own,
		/// compared by reference. It recalculates child-relative values only on Completed.
		/// </summary>
		public EditorItemPositionChangedMessage(object sender, IPlaceableItem item, PositionChangedAction action, double currentPosX = 0, double currentPosY = 0)
			: base(sender)
		{
			CurrentPosX = currentPosX;
			CurrentPosY = currentPosY;
			Action = action;
			Item = item;
		}

		public double CurrentPosX { get; set; }

		public double CurrentPosY { get; set; }

		public PositionChangedAction Action { get; set; }
		public IPlaceableItem Item { get; private set; }

		/// <summary>
		/// Appends the item, action and both coordinates to the base text.
		/// </summary>
		public override string ToString()
		{
			return $"{base.ToString()} Item[{Item}] Action[{Action}] CurrentPosX[{CurrentPosX}] CurrentPosY[{CurrentPosY}]";
		}
	}

	public class EditorItemEdgeBlendChangedMessage : MvxMessage
	{
		public EditorItemEdgeBlendChangedMessage(object sender, EdgeBlendChangedStatus status)
			: base(sender)
		{
			Status = status;
		}

		public EdgeBlendChangedStatus Status { get; set; }
	}

	public class EditorItemZOrderOrderChangeMessage : MvxMessage
	{
		public EditorItemZOrderOrderChangeMessage(object sender, EditorItemViewModel item, ZOrderChangedAction action)
	 : base(sender)
		{
			EditorItem = item;
			ZOrderChangedAction = action;
		}

		public EditorItemViewModel EditorItem { get; set; }

		public ZOrderChangedAction ZOrderChangedAction { get; set; }
	}

	public class EditorItemBezelChangedMessage : MvxMessage
	{
		/// <summary>
		/// Takes a VideoOutputConnectorEditorItemViewModel but stores it in a property typed as the
		/// base EditorItemViewModel, so subscribers need a cast to reach connector members.
		/// </summary>
		public EditorItemBezelChangedMessage(object sender, VideoOutputConnectorEditorItemViewModel itemVM)
	 : base(sender)
		{
			OutputEditorItemVM = itemVM;
		}

		public EditorItemViewModel OutputEditorItemVM { get; set; }
	}

	public class EditorItemParentChangedMessage : MvxMessage
	{
		/// <summary>
		/// Carries only the new parent; the previous parent is not part of the message.
		/// </summary>
		public EditorItemParentChangedMessage(object sender, IPlaceableItem newParent)
	 : base(sender)
		{
			NewParent = newParent;
		}

		public IPlaceableItem NewParent { get; set; }
	}
}
