using System.Collections.Generic;
using System.Linq;
using Panther.Core.Model;

namespace Panther.Core.Devices.Events
{
    // media card storage: copy/move/delete/create done, USB drive plugged or pulled, media sync
    public class MediaStorageEvents : EventBase
    {
        public const string CategoryID = "MEDIA_STORAGE";

        public MediaStorageEvents() : base(CategoryID)
        {

        }

        /// <summary>
        /// data[0] is the card ("Slot3"), data[1] the result code of the operation (0 success).
        /// </summary>
        public bool OPERATION_DONE(IList<string> data)
        {
            Messenger.Publish(new MediaStorageOperationDoneMessage(this, GetCard(data[0]), int.Parse(data[1])));

            return true;
        }

        /// <summary>
        /// data: card, the drive's label, size and free space in bytes.
        /// </summary>
        public bool HOTPLUG_ARRIVED(IList<string> data)
        {
            var card = GetCard(data[0]);
            if (card is Media4KInputCard media)
            {
                media.Storage.USB.Name = data[1];
                media.Storage.USB.Size = long.Parse(data[2]);
                media.Storage.USB.Free = long.Parse(data[3]);
            }

            Messenger.Publish(new MediaStorageHotPlugArrivedMessage(this, card));

            return true;
        }

        public bool HOTPLUG_REMOVED(IList<string> data)
        {
            var card = GetCard(data[0]);
            if (card is Media4KInputCard media)
            {
                media.Storage.USB.Name = string.Empty;
                media.Storage.USB.Size = 0;
                media.Storage.USB.Free = 0;
            }

            Messenger.Publish(new MediaStorageHotPlugRemovedMessage(this, card));

            return true;
        }

        /// <summary>
        /// data: card, Started or Completed, result code (0 success).
        /// </summary>
        public bool SYNC_STATUS(IList<string> data)
        {
            var status = System.Enum.Parse<MediaStorageSyncStatus>(data[1], true);

            Messenger.Publish(new MediaStorageSyncStatusMessage(this, GetCard(data[0]), status, int.Parse(data[2])));

            return true;
        }

        private Card GetCard(string cardName)
        {
            // Cards are matched by full name; an unknown name gives null.
            return Device.Configuration?.AllCards.FirstOrDefault(c => c?.FullName == cardName);
        }
    }
}
