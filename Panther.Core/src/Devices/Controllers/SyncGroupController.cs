/*
 * Edits a named sync group's item list on a device card by sending text commands through the
 * message processor. It can replace, remove, list and swap items. Creating a group and removing an
 * item both go through ReplaceItemAtAsync with a shared placeholder item: creation writes it at
 * index 1, and removal writes it at the given index. Every command checks only for a Faulted
 * response code and then throws StorageOperationFailedException with the text that was sent.
 * Listing parses the response line by line into items built by ActiveQueueItemFactory.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Panther.Core.Messaging;
using Panther.Core.Messaging.Messages;
using Panther.Core.Model;
using Panther.Core.Model.Playlists;
using Panther.Core.Providers;

namespace Panther.Core.Devices.Controllers
{
    public class SyncGroupController : ControllerBase, ISyncGroupController
    {
        /// <summary>
        /// Built once per controller and reused as the placeholder for both group creation and item
        /// removal.
        /// </summary>
        private readonly IActiveQueueItem nullActiveQueueItem = ObjectCreator.Create<ActiveQueueItemNullItem>();

        public async Task CreateSyncGroupAsync(Card card, string syncGroupName)
        {
            await ReplaceItemAtAsync(card, syncGroupName, nullActiveQueueItem, 1);
        }

        public async Task ReplaceItemAtAsync(Card card, string syncGroupName, IActiveQueueItem item, int insertIndex)
        {
            // Arguments go in a fixed order: group name, index, item type as its integer value,
            // name, escaped path, duration, protocol, retries, and the low-latency flag. Only the
            // group name, name and path are quoted; for example, LowLatencyEnabled true ends the
            // text with ",1)".
            var response = await MessageProcessor.SendAsync(new CommandMessage
            {
                CommandText = $"{card.FullName}.Storage.SyncGroup.ReplaceItem(\"{syncGroupName}\"," +
                    $"{insertIndex}," +
                    $"{(int) item.ActiveItemType}," +
                    $"\"{item.NameForAPI}\"," +
                    $"\"{item.FullPathEscaped}\"," +
                    $"{item.Duration}," +
                    $"{item.Protocol}," +
                    $"{item.Retries}," +
                    $"{(item.LowLatencyEnabled ? "1" : "0")}" +
                    ")"
            });
            // Any response code other than Faulted counts as success.
            if (response.ResponseCode == ResponseCode.Faulted)
            {
                throw new StorageOperationFailedException("API failed to process the command: " + response.CommandTextToSend );
            }
        }

        public async Task RemoveSyncGroupItemAtAsync(Card card, string syncGroupName, int indexToRemove)
        {
            await ReplaceItemAtAsync(card, syncGroupName, nullActiveQueueItem, indexToRemove);
        }

        public async Task<List<IActiveQueueItem>> ListItemsAsync(Card card, string syncGroupName)
        {
            var response = await MessageProcessor.SendAsync(new CommandMessage()
            {
                CommandText = $"{card.FullName}.Storage.SyncGroup.Items(\"{syncGroupName}\")"
            });
            if (response.ResponseCode == ResponseCode.Faulted)
            {
                throw new StorageOperationFailedException("API failed to process the command: " + response.CommandTextToSend);
            }
            var items = new List<IActiveQueueItem>();
            foreach (var line in response.Response)
            {
                // Lines with no item number are skipped, so header or status lines never become
                // items.
                if (Device.TryGetItemNumber(line, "Item", out int itemNumber))
                {
                    if (line.TryExtractPropertyValue(out var itemData, out var itemType, allowWhitespace: true))
                    {
                        // itemData holds the property's name (Item1); itemType holds its whole value
                        // (type, name, path, ...), which the factory reads.
                        var item = ActiveQueueItemFactory.Create(itemType, itemNumber);
                        items.Add(item);
                    }
                }
            }
            // Items keep the order of the response lines; if no line matches, the list is empty
            // rather than null.
            return items;
        }

        public async Task SwapSyncGroupItemsAsync(Card card, string syncGroupName, int firstItem, int secondItem)
        {
            // Both indexes are passed through as given, with no range check here.
            var response = await MessageProcessor.SendAsync(new CommandMessage()
            {
                CommandText = $"{card.FullName}.Storage.SyncGroup.Swap(\"{syncGroupName}\",{firstItem},{secondItem})"
            });
            if (response.ResponseCode == ResponseCode.Faulted)
            {
                throw new StorageOperationFailedException("API failed to process the command: " + response.CommandTextToSend);
            }
        }

    }
}
