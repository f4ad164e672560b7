/*
 * Lists, adds, updates and removes the stored playlists for one 4K media input channel. Create
 * must run first, because it sets the device context, configuration and channel that every other
 * member relies on. Stored playlists are entries in Configuration.Resources.Playlists, and adding
 * one takes over a free entry. Adds and updates refresh the resource playlists through the device
 * state and then save the entry.
 */
using Panther.Core.Contexts;
using Panther.Core.Helpers;
using Panther.Core.Model;
using Panther.Core.Model.Playlists.MediaBrowser;
using Panther.Core.Providers;

namespace Panther.Core.Devices.Playlists.ContentProviders;

public class PlaylistsContentProvider : ContentProviderBase
{
    private DeviceContext _deviceContext;

    public PlaylistsContentProvider()
    {
        Name = "Playlists";
    }

    public void Create(DeviceContext deviceContext, Media4KInputConnector channel, DeviceConfiguration configuration)
    {
        _deviceContext = deviceContext;
        Configuration = configuration;
        Channel = channel;
    }

    public async IAsyncEnumerable<PlaylistItem> GetStoredPlaylists()
    {
        foreach (var playlist in Configuration.Resources.Playlists)
        {
            if (!IsPlaylistSupported(playlist))
            {
                continue;
            }

            yield return FactoryCreate(playlist, Channel);
        }
    }

    /// <summary>
    /// A playlist is listed only if it has a non-blank name, sits in this card's slot and matches
    /// the card mode. Standard mode rejects any SyncGroup item, Sync_1x8 needs every item to be
    /// SyncGroup, and other modes list nothing. An empty item list passes both modes, since Any is
    /// false and All is true on an empty sequence. Channel.Card must be a Media4KInputCard.
    /// </summary>
    private bool IsPlaylistSupported(Model.Playlist playlist)
    {
        var isSupported = false;

        switch ((Channel.Card as Media4KInputCard).OperatingMode)
        {
            case MediaInputCardOperatingMode.Standard:
                isSupported = !playlist.Items.Any(p => p.ActiveItemType == Panther.Core.Model.Playlists.ActiveItemType.SyncGroup);
                break;
            case MediaInputCardOperatingMode.Sync_1x8:
                isSupported = playlist.Items.All(p => p.ActiveItemType == Panther.Core.Model.Playlists.ActiveItemType.SyncGroup);
                break;
        }

        return !string.IsNullOrWhiteSpace(playlist.Name) && playlist.Slot == Channel.Card.FullName && isSupported;
    }

    /// <summary>
    /// Counts an entry as used when it has a name or a slot other than DeviceModel.NULL.
    /// </summary>
    public int UsedPlaylistSlots => Configuration.Resources.Playlists.Count(p => p.Name != string.Empty || p.Slot != DeviceModel.NULL);

    public async Task<PlaylistItem> AddNewStoredPlaylistAsync(string name, Resolution resolution, string slot)
    {
        // find the first empty item
        var storedItem = Configuration.Resources.Playlists.FirstOrDefault(p => p.Name == string.Empty || p.Slot == DeviceModel.NULL);
        // Throws when no entry is free; the search above counts an entry as free when its name is
        // empty or its slot is NULL.
        if (storedItem is null)
        {
            throw new InvalidOperationException(@"There is no more space to store new Playlists!");
        }
        storedItem.Name = name;
        storedItem.Resolution = resolution;
        storedItem.Slot = slot;

        await UpdateAndSave(storedItem);

        return FactoryCreate(storedItem, Channel);
    }

    public async Task UpdateStoredPlaylistAsync(PlaylistItem itemToUpdate)
    {
        await UpdateAndSave(itemToUpdate.Item);
    }

    public async Task RemoveStoredPlaylistAsync(PlaylistItem itemToRemove)
    {
        await _deviceContext.State.PlaylistRemoveAsync(itemToRemove.Item);
        await _deviceContext.State.PlaylistSaveAsync(itemToRemove.Item);
    }

    private async Task UpdateAndSave(Model.Playlist playlistToUpdate)
    {
        // The resource playlists are refreshed before the single entry is saved.
        await _deviceContext.State.UpdateResourcesPlaylistsAsync();
        await _deviceContext.State.PlaylistSaveAsync(playlistToUpdate);
    }

    private static PlaylistItem FactoryCreate(Model.Playlist ms, Media4KInputConnector channel)
    {
        return ObjectCreator.Create<PlaylistItem>(new { ms, channel });
    }
}
