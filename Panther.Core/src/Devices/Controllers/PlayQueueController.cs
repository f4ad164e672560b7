/*
 * Sends text commands to a device to control a connector's active playback queue: refreshing its
 * status properties, reading its items, editing them, and driving playback. Each method builds a
 * command string rooted at the connector's FullName and awaits one send through MessageProcessor;
 * only GetItemsAsync reads the reply's content. Insert and replace commands carry a trailing
 * quoted metadata argument only when the device variant reports SupportsAVIPPlayToEnd. They also
 * append an encryption suffix to the URL when the item's EncryptionMode isn't None. The class
 * declares no fields of its own, so calls don't depend on one another's order.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Panther.Core.Messaging.Messages;

namespace Panther.Core.Devices.Controllers
{
    public class PlayQueueController : ControllerBase, IPlayQueueController
    {
        #region Methods

        ///<inheritdoc />
        public async Task UpdatePropertiesAsync(Model.Media4KInputConnector connector)
        {
            // Three separate updates, one per ActiveQueue property, all addressed under
            // "<connector>.ActiveQueue"; each is awaited before the next starts, so they run in
            // sequence, not concurrently.
            await Device.UpdatePropertyAsync(connector.ActiveQueue, connector.FullName + ".ActiveQueue", nameof(Model.Playlists.ActiveQueue.Status));
            await Device.UpdatePropertyAsync(connector.ActiveQueue, connector.FullName + ".ActiveQueue", nameof(Model.Playlists.ActiveQueue.CurrentIndex));
            await Device.UpdatePropertyAsync(connector.ActiveQueue, connector.FullName + ".ActiveQueue", nameof(Model.Playlists.ActiveQueue.Resolution));
        }

        public async Task<List<Model.Playlists.IActiveQueueItem>> GetItemsAsync(Model.Media4KInputConnector connector)
        {
            // Every line of the reply is examined, and lines lacking either an "Item" number or an
            // extractable value are skipped without error.
            Messaging.Messages.IMessage m = await MessageProcessor.SendAsync(new Messaging.Messages.ReadMessage { CommandText = $"{connector.FullName}.QueueItems" });

            List<Model.Playlists.IActiveQueueItem> qis = new();
            foreach (string response in m.Response)
            {
                // index is the number TryGetItemNumber parses from the line; definition is the
                // property value, which may contain whitespace.
                if (Device.TryGetItemNumber(response, "Item", out int index) && response.TryExtractPropertyValue(out string _, out string definition, allowWhitespace: true))
                {
                    // Empty slots yield no item, so the list can be shorter than the highest
                    // device index and list positions need not match device numbers.
                    if ((definition == Model.DeviceModel.NULL))
                        continue;

                    // The factory parses the definition and gives the item the device index, which
                    // EditItemAsync later sends back as item.Index.
                    var qi = Model.Playlists.ActiveQueueItemFactory.Create(definition, index);
                    qis.Add(qi);
                }
            }
            return qis;
        }

        public async Task AddItemAsync(Model.Media4KInputConnector connector, Model.Playlists.IActiveQueueItem item, int insertIndex)
        {
            // Stays empty for unencrypted items, so their URL is sent unchanged.
            string encryptionString = "";
            //If encrypting, append the item url with the string
            if(item.EncryptionMode != Model.EncryptionMode.None)
            {
                Model.SecurityDefaultsSettings s = Device.Configuration.Security.DefaultSettings;
                // A key set on the item overrides the configured default key; the IV always comes
                // from the configuration defaults.
                string key = (string.IsNullOrEmpty(item.Key) ? s.MpegtsKey : item.Key);
                // The suffix goes after the escaped path inside the same quoted URL argument,
                // giving "<path>#aesmode=<mode>/aeskey=<key>/aesiv=<iv>".
                encryptionString = $"#aesmode={item.EncryptionMode}/aeskey={key}/aesiv={s.MpegtsIV}";
            }

            // Variants without play-to-end support get the eight-argument form, so the item's
            // metadata is not sent to them.
            if (Device.Configuration.Variant.SupportsAVIPPlayToEnd)
            {

                // Argument order is insert position, numeric item type, name, URL, duration,
                // protocol, retries, low-latency flag as 1 or 0, then metadata.
                await MessageProcessor.SendAsync(new Messaging.Messages.CommandMessage
                { CommandText = $"{connector.FullName}.ActiveQueue.InsertItem({insertIndex},{(int)item.ActiveItemType},\"{item.NameForAPI}\",\"{item.FullPathEscaped}{encryptionString}\",{item.Duration},{item.Protocol},{item.Retries},{(item.LowLatencyEnabled ? "1" : "0")},\"{item.Metadata}\")" });
            }
            else
            {
                await MessageProcessor.SendAsync(new Messaging.Messages.CommandMessage
                { CommandText = $"{connector.FullName}.ActiveQueue.InsertItem({insertIndex},{(int)item.ActiveItemType},\"{item.NameForAPI}\",\"{item.FullPathEscaped}{encryptionString}\",{item.Duration},{item.Protocol},{item.Retries},{(item.LowLatencyEnabled ? "1" : "0")})" });
            }
        }
        public async Task MoveItemAsync(Model.Media4KInputConnector connector, int fromIndex, int toIndex)
        {
            await MessageProcessor.SendAsync(new Messaging.Messages.CommandMessage { CommandText = $"{connector.FullName}.ActiveQueue.MoveItem({fromIndex},{toIndex})" });
        }

        public async Task RemoveItemAtAsync(Model.Media4KInputConnector connector, int removeIndex)
        {
            await MessageProcessor.SendAsync(new Messaging.Messages.CommandMessage { CommandText = $"{connector.FullName}.ActiveQueue.RemoveItem({removeIndex})" });
        }

        public async Task EditItemAsync(Model.Media4KInputConnector connector, Model.Playlists.IActiveQueueItem item)
        {
            // The suffix is built exactly as in AddItemAsync, so a change to one should be
            // mirrored in the other.
            string encryptionString = "";
            //If encrypting, append the item url with the string
            if(item.EncryptionMode != Model.EncryptionMode.None)
            {
                Model.SecurityDefaultsSettings s = Device.Configuration.Security.DefaultSettings;
                string key = (string.IsNullOrEmpty(item.Key) ? s.MpegtsKey : item.Key);
                encryptionString = $"#aesmode={item.EncryptionMode}/aeskey={key}/aesiv={s.MpegtsIV}";
            }
            
            if (Device.Configuration.Variant.SupportsAVIPPlayToEnd)
            {
                // ReplaceItem targets the slot given by item.Index, so the item must carry the
                // device's numbering, as items from GetItemsAsync do.
                await MessageProcessor.SendAsync(new Messaging.Messages.CommandMessage
                { CommandText = $"{connector.FullName}.ActiveQueue.ReplaceItem({item.Index},{(int)item.ActiveItemType},\"{item.NameForAPI}\",\"{item.FullPathEscaped}{encryptionString}\",{item.Duration},{item.Protocol},{item.Retries},{(item.LowLatencyEnabled ? "1" : "0")},\"{item.Metadata}\")" });
            }
            else
            {
                await MessageProcessor.SendAsync(new Messaging.Messages.CommandMessage
                { CommandText = $"{connector.FullName}.ActiveQueue.ReplaceItem({item.Index},{(int)item.ActiveItemType},\"{item.NameForAPI}\",\"{item.FullPathEscaped}{encryptionString}\",{item.Duration},{item.Protocol},{item.Retries},{(item.LowLatencyEnabled ? "1" : "0")})" });
            }
        }
        public async Task ClearAsync(Model.Media4KInputConnector connector)
        {
            await MessageProcessor.SendAsync(new Messaging.Messages.CommandMessage { CommandText = $"{connector.FullName}.ActiveQueue.ClearAll()" });
        }

        public async Task PlayAsync(Model.Media4KInputConnector connector)
        {
            await MessageProcessor.SendAsync(new Messaging.Messages.CommandMessage { CommandText = $"{connector.FullName}.ActiveQueue.Play()" });
        }

        public async Task StopAsync(Model.Media4KInputConnector connector)
        {
            await MessageProcessor.SendAsync(new Messaging.Messages.CommandMessage { CommandText = $"{connector.FullName}.ActiveQueue.Stop()" });
        }

        public async Task PauseAsync(Model.Media4KInputConnector connector)
        {
            await MessageProcessor.SendAsync(new Messaging.Messages.CommandMessage { CommandText = $"{connector.FullName}.ActiveQueue.Pause()" });
        }

        public async Task NextAsync(Model.Media4KInputConnector connector)
        {
            await MessageProcessor.SendAsync(new Messaging.Messages.CommandMessage { CommandText = $"{connector.FullName}.ActiveQueue.SkipForward()" });
        }

        public async Task PreviousAsync(Model.Media4KInputConnector connector)
        {
            await MessageProcessor.SendAsync(new Messaging.Messages.CommandMessage { CommandText = $"{connector.FullName}.ActiveQueue.SkipBackward()" });
        }

        /// <summary>
        /// The playlist comes first and the connector second here, the reverse of the other
        /// methods, and the playlist's FullName is sent unquoted.
        /// </summary>
        public async Task LoadPlaylistAsync(Model.Playlist playlist, Model.Media4KInputConnector channel)
        {
            await MessageProcessor.SendAsync(new Messaging.Messages.CommandMessage
            { CommandText = $"{channel.FullName}.ActiveQueue.LoadPlaylist({playlist.FullName})" });
        }
        #endregion
    }
}
