using MvvmCross.Plugin.Messenger;
using Panther.Core.Model;

namespace Panther.Core.Devices.Events
{
    public class MediaStorageHotPlugArrivedMessage : MvxMessage
    {
        /// <summary>
        /// The card whose USB storage was plugged in.
        /// </summary>
        public Card Card { get; protected set; }

        public MediaStorageHotPlugArrivedMessage(object sender, Card card)
            : base(sender)
        {
            Card = card;
        }
    }
}
