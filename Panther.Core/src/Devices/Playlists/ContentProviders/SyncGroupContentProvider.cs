using Panther.Core.Helpers;
using Panther.Core.Model;
using Panther.Core.Model.Playlists.MediaBrowser;
using Panther.Core.Providers;

namespace Panther.Core.Devices.Playlists.ContentProviders;

/// <summary>
/// Browses and creates synchronised group files under usr0/syncgroups on the device's local
/// storage.
/// </summary>
public class SyncGroupContentProvider : FileContentProvider
{
    private FolderItem _defaultSyncGroupDir = ObjectCreator.Create<FolderItem>(new { parent = (FolderItem)null, name = "usr0", path = "" });

    public SyncGroupContentProvider()
    {
        Name = "Synchronized Groups";
        ProviderPath = "Local";
        Root = ObjectCreator.Create<FolderItem>(new { parent = _defaultSyncGroupDir, name = "syncgroups", path = "" });
    }

    public IAsyncEnumerable<SynchronisedGroupItem> GetFilesAsync(CancellationToken ct, PauseToken pt)
    {
        // Loads only SyncList items, passing 1 to LoadItems.
        return LoadItems<SynchronisedGroupItem>(Root, ItemTypes.SyncList, 1, pt, ct);
    }

    /// <summary>
    /// Creates a new Sync Group with the name input by the user on the device.
    /// </summary>
    /// <param name="name">Proposed name of new Sync Group file</param>
    public virtual async Task<SynchronisedGroupItem> AddNewSyncGroupAsync(string name)
    {
        // The returned item has the .sfg extension, but the device is given the bare name.
        var syncGroupItem = ObjectCreator.Create<SynchronisedGroupItem>(new { name = name + @".sfg", parent = Root, card = Channel.Card });

        // Ask the device to create the sync group.
        await DeviceContext.State.SyncGroupCreateAsync(Channel.Card, name);

        return syncGroupItem;
    }
}
