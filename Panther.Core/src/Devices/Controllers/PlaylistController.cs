/*
 * Keeps the device's playlists in step with Configuration.Resources.Playlists and edits single
 * playlists on the device. As a push/pull controller with order 420, a pull clears the configured
 * list and rebuilds it from the device's "Playlists" listing, reading each playlist fully or
 * lazily. A push writes every configured playlist through Device.PutObject. Item edits, removal,
 * saving and clearing are command strings rooted at the playlist's FullName, sent through
 * MessageProcessor; insert and replace add metadata only when the variant supports play-to-end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using Panther.Core.Messaging.Messages;

namespace Panther.Core.Devices.Controllers
{
    public class PlaylistController : PushPullController, IPlaylistController
    {
        #region Operations

        /// <summary>
        /// Both orders are 420; the value only matters relative to the orders of other push/pull
        /// controllers.
        /// </summary>
        public override int PullOrder => 420;
        public override int PushOrder => 420;

        protected override Task OnPushAsync() => PutAsync();
        protected override Task OnPullAsync() => GetAsync();

        public async Task GetAsync()
        {
            // The list is emptied before the read, so if a read throws the configuration is left
            // empty or partly filled.
            Device.Configuration.Resources.Playlists.Clear();

            Messaging.Messages.IMessage m = await MessageProcessor.SendAsync(new Messaging.Messages.ReadMessage { CommandText = "Playlists" });

            foreach (string response in m.Response)
            {
                // Lines without a "Playlist" number are ignored; a line containing the MoreData
                // marker gets a full read, others are built lazily.
                if (Device.TryGetItemNumber(response, "Playlist", out int index))
                {
                    // Each playlist is awaited in turn, so a full pull of many playlists makes
                    // that many sequential round trips.
                    Model.Playlist pl = await GetAsync(index, response.Contains(Model.DeviceModel.MoreData));
                    Device.Configuration.Resources.Playlists.Add(pl);
                }
            }
        }

        public async Task<Model.Playlist> GetAsync(int number, bool fullRead)
        {
            // The model is created from the configuration and its number, so it knows both its
            // owner and its device slot.
            Model.Playlist pl = ModelBuilder.Create<Model.Playlist>(new IndexedModelData<DeviceConfiguration, int>(Device.Configuration, number));

            XElement e;
            if (fullRead)
            {
                Messaging.Messages.IMessage m = await MessageProcessor.SendAsync(
                    new Messaging.Messages.ReadMessage { CommandText = string.Format(Model.Playlist.NameFormat, number) });

                // A full read fetches the playlist by the name built from NameFormat and wraps the
                // reply in a "Playlist" element.
                e = Device.MakeXElement("Playlist", m);
            }
            else
            {
                // No request is sent here; the element comes from LazyLoad on the device.
                e = pl.LazyLoad(Device);
            }

            pl.Deserialise(e, Device, Device.Configuration);  //Need Configuration to differentiate between same playlist objects on device

            // Items are fetched only on a full read of a named playlist; otherwise Items holds
            // whatever Deserialise put there.
            if (fullRead && !string.IsNullOrEmpty(pl.Name))
            {
                //Push these items into the populated list
                List<Model.Playlists.IActiveQueueItem> items = await GetItemsAsync(pl);
                foreach (Model.Playlists.IActiveQueueItem item in items)
                {
                    // The device numbers items from 1, so Item 3 lands at list position 2. Insert
                    // needs each position to be no greater than the current count, so the position
                    // is capped at the count when empty slots leave gaps in the numbering.
                    pl.Items.Insert(Math.Min(item.Index - 1, pl.Items.Count), item);
                }
            }
            return pl;
        }

        /// <summary>
        /// Parses the reply exactly as PlayQueueController.GetItemsAsync does, so NULL slots are
        /// skipped and list positions can differ from device numbers.
        /// </summary>
        public async Task<List<Model.Playlists.IActiveQueueItem>> GetItemsAsync(Model.Playlist playlist)
        {
            Messaging.Messages.IMessage m = await MessageProcessor.SendAsync(new Messaging.Messages.ReadMessage { CommandText = $"{playlist.FullName}.Items" });

            List<Model.Playlists.IActiveQueueItem> qis = new();
            foreach (string response in m.Response)
            {
                if (Device.TryGetItemNumber(response, "Item", out int index) && response.TryExtractPropertyValue(out string _, out string definition, allowWhitespace: true))
                {
                    if ((definition == Model.DeviceModel.NULL))
                        continue;

                    var qi = Model.Playlists.ActiveQueueItemFactory.Create(definition, index);
                    qis.Add(qi);
                }
            }
            return qis;
        }
        /// <summary>
        /// With autoAccept, each playlist is accepted right after its own write, so if a write
        /// throws, that playlist and the ones after it stay unaccepted.
        /// </summary>
        public async Task PutAsync(bool autoAccept = false)
        {
            foreach (Model.Playlist pl in Device.Configuration.Resources.Playlists)
            {
                await PutAsync(pl);

                if (autoAccept)
                    pl.AcceptChanges();
            }
        }

        /// <summary>
        /// The task from PutObject is returned directly, so exceptions surface to the awaiting
        /// caller.
        /// </summary>
        public Task PutAsync(Model.Playlist item) => Device.PutObject(item);

        public async Task RemoveItemAtAsync(Model.Playlist playlist, int removeIndex)
        {
            await MessageProcessor.SendAsync(new Messaging.Messages.CommandMessage { CommandText = $"{playlist.FullName}.RemoveItem({removeIndex})" });
        }

        public async Task InsertItemAtAsync(Model.Playlist playlist, Model.Playlists.IActiveQueueItem item, int insertIndex)
        {
            if (Device.Configuration.Variant.SupportsAVIPPlayToEnd)
            {
                // Unlike the queue controller, no encryption suffix is appended to the URL here.
                await MessageProcessor.SendAsync(new Messaging.Messages.CommandMessage
                { CommandText = $"{playlist.FullName}.InsertItem({insertIndex},{(int)item.ActiveItemType},\"{item.NameForAPI}\",\"{item.FullPathEscaped}\",{item.Duration},{item.Protocol},{item.Retries},{(item.LowLatencyEnabled ? "1" : "0")},\"{item.Metadata}\")" });
            }
            else
            {
                await MessageProcessor.SendAsync(new Messaging.Messages.CommandMessage
                { CommandText = $"{playlist.FullName}.InsertItem({insertIndex},{(int)item.ActiveItemType},\"{item.NameForAPI}\",\"{item.FullPathEscaped}\",{item.Duration},{item.Protocol},{item.Retries},{(item.LowLatencyEnabled ? "1" : "0")})" });
            }
        }
        public async Task MoveItemAsync(Model.Playlist playlist, int fromIndex, int toIndex)
        {
            await MessageProcessor.SendAsync(new Messaging.Messages.CommandMessage
            { CommandText = $"{playlist.FullName}.MoveItem({fromIndex},{toIndex})" });
        }

        public async Task EditItemAsync(Model.Playlist playlist, Model.Playlists.IActiveQueueItem item)
        {
            if (Device.Configuration.Variant.SupportsAVIPPlayToEnd)
            {
                await MessageProcessor.SendAsync(new Messaging.Messages.CommandMessage
                { CommandText = $"{playlist.FullName}.ReplaceItem({item.Index},{(int)item.ActiveItemType},\"{item.NameForAPI}\",\"{item.FullPathEscaped}\",{item.Duration},{item.Protocol},{item.Retries},{(item.LowLatencyEnabled ? "1" : "0")},\"{item.Metadata}\")" });
            }
            else
            {
                await MessageProcessor.SendAsync(new Messaging.Messages.CommandMessage
                { CommandText = $"{playlist.FullName}.ReplaceItem({item.Index},{(int)item.ActiveItemType},\"{item.NameForAPI}\",\"{item.FullPathEscaped}\",{item.Duration},{item.Protocol},{item.Retries},{(item.LowLatencyEnabled ? "1" : "0")})" });
            }
        }

        public async Task ClearItemsAsync(Model.Playlist playlist)
        {
            await MessageProcessor.SendAsync(new Messaging.Messages.CommandMessage
            { CommandText = $"{playlist.FullName}.ClearItems()" });
        }

        public async Task RemoveAsync(Model.Playlist playlist)
        {
            await MessageProcessor.SendAsync(new Messaging.Messages.CommandMessage
            { CommandText = $"{playlist.FullName}.Remove()" });
            // The local model is cleared only after the send completes; if the send throws, the
            // model keeps its contents.
            playlist.Clear();
        }

        public async Task SaveAsync(Model.Playlist playlist)
        {
            await MessageProcessor.SendAsync(new Messaging.Messages.CommandMessage
            { CommandText = $"{playlist.FullName}.Save()" });
        }

        public async Task ClearSavedAsync()
        {
            // This is the only command in the file whose reply is checked for errors.
            Messaging.Messages.IMessage m = await MessageProcessor.SendAsync(new Messaging.Messages.CommandMessage { CommandText = "System.ClearSavedPlaylists()" });
            if (m.HasErrors)
            {
                // Only the first error's description is carried into the exception; any further
                // errors are dropped.
                throw new FactoryResetFailedException(m.Errors.First().Description);
            }

        }
        #endregion
    }
}
