using MvvmCross.Plugin.Messenger;
using Panther.Core.Model;

namespace Panther.Core.Devices.Events
{
    /// <summary>
    /// A card's module status changed from OldStatus to NewStatus.
    /// </summary>
    public class ModuleStatusUpdateMessage : MvxMessage
    {
        public Card Card { get; protected set; }

        public ModuleStatus OldStatus { get; protected set; }

        public ModuleStatus NewStatus { get; protected set; }

        public ModuleStatusUpdateMessage(object sender, Card card, ModuleStatus oldStatus, ModuleStatus newStatus)
            : base(sender)
        {
            Card = card;
            OldStatus = oldStatus;
            NewStatus = newStatus;
        }
    }

    /// <summary>
    /// How far a module update's file transfer to the card has got.
    /// </summary>
    public class ModuleUpdateTransferProgressMessage : MvxMessage
    {
        public Card Card { get; protected set; }

        public int PercentComplete { get; protected set; }

        public ModuleUpdateTransferProgressMessage(object sender, Card card, int percentComplete)
            : base(sender)
        {
            Card = card;
            PercentComplete = percentComplete;
        }
    }

    /// <summary>
    /// A module update's file transfer to the card ended.
    /// </summary>
    public class ModuleUpdateTransferFinishedMessage : MvxMessage
    {
        public Card Card { get; protected set; }

        public UpdateTransferResult UpdateTransferResult { get; protected set; }

        public ModuleUpdateTransferFinishedMessage(object sender, Card card, UpdateTransferResult updateTransferResult)
            : base(sender)
        {
            Card = card;
            UpdateTransferResult = updateTransferResult;
        }
    }
}
