using MvvmCross.Plugin.Messenger;
using Panther.Core.Model;

namespace Panther.Core.Devices.Events
{
    /// <summary>
    /// Progress of the card's media synchronisation; a completed sync with a non-zero ResultCode failed.
    /// </summary>
    public class MediaStorageSyncStatusMessage : MvxMessage
    {
        public Card Card { get; protected set; }

        public MediaStorageSyncStatus Status { get; protected set; }

        public int ResultCode { get; protected set; }

        public MediaStorageSyncStatusMessage(object sender, Card card, MediaStorageSyncStatus status, int resultCode)
            : base(sender)
        {
            Card = card;
            Status = status;
            ResultCode = resultCode;
        }
    }
}
