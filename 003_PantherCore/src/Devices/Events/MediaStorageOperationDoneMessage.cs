using MvvmCross.Plugin.Messenger;
using Panther.Core.Model;

namespace Panther.Core.Devices.Events
{
    /// <summary>
    /// A storage operation (copy, move, delete, ...) on the card finished.
    /// </summary>
    public class MediaStorageOperationDoneMessage : MvxMessage
    {
        public Card Card { get; protected set; }

        public MediaStorageOperationDoneMessage(object sender, Card card)
            : base(sender)
        {
            Card = card;
        }
    }
}
