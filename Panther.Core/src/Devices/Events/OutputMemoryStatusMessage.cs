/*
 * Messenger message pairing a Card with its output card data. MemoryStatus is read from that data
 * on each access, so it reflects the data's current state.
 */
using MvvmCross.Plugin.Messenger;
using Panther.Core.Model;

namespace Panther.Core.Devices.Events
{
    public class OutputMemoryStatusMessage : MvxMessage
    {
        public Card Card { get; protected set; }
        public VPOutputCardData Carddata { get; protected set; }
        public OutputMemoryStatus MemoryStatus => Carddata.MemoryStatus;

        public OutputMemoryStatusMessage(object sender, Card card, VPOutputCardData carddata)
            : base(sender)
        {
            Card = card;
            Carddata = carddata;
        }
    }
}
