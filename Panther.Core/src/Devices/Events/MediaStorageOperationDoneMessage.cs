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

        /// <summary>
        /// 0 for success, else the unit's error code.
        /// </summary>
        public int ResultCode { get; protected set; }

        public MediaStorageOperationDoneMessage(object sender, Card card, int resultCode)
            : base(sender)
        {
            Card = card;
            ResultCode = resultCode;
        }
    }
}
