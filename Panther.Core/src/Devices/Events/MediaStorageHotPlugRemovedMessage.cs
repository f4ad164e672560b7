/*
 * Messenger message carrying the Card that a media storage hot-plug removal refers to.
 */
using MvvmCross.Plugin.Messenger;
using Panther.Core.Model;

namespace Panther.Core.Devices.Events
{
    public class MediaStorageHotPlugRemovedMessage : MvxMessage
    {
        public Card Card { get; protected set; }

        public MediaStorageHotPlugRemovedMessage(object sender, Card card)
            : base(sender)
        {
            Card = card;
        }
    }
}
