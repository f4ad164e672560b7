/*
 * Serves a fixed in-memory list of sync groups to the media browser rather than reading storage.
 * Each name becomes a serialized entry string, and the shared MediaItemFactory turns each string
 * into a browser item under the requested folder. Create must run before listing, since every item
 * is built with Channel.Card. Names added through AddNewSyncGroupAsync show up in later listings.
 */
using Panther.Core.Model;
using Panther.Core.Helpers;
using Panther.Core.Model.Playlists.MediaBrowser;
using Panther.Core.Model.Playlists.MediaBrowser.ItemResolvers;
using Panther.Core.Model.Playlists.MediaBrowser.ItemResolvers.SubResolvers;
using Panther.Core.Providers;

namespace Panther.Core.Devices.Playlists.ContentProviders;

/// <summary>
/// No root location needed
/// </summary>
public class FakeSyncGroupContentProvider : SyncGroupContentProvider
{
    private MediaItemFactory _itemFactory;
    public FakeSyncGroupContentProvider()
    {
        this.Name = "Sync grp (fake)";
        
        _itemFactory = new MediaItemFactory();
        //Add root node
        this.Root = ObjectCreator.Create<FolderItem>(new { parent = (FolderItem)null, name = "usb0", path = "" });
    }


    private List<string> _fakeItems = new() { "group1", "group2" };

    /// <summary>
    /// Assigns the channel and the provider path.
    /// </summary>
    /// <param name="channel"></param>
    public void Create(Media4KInputConnector channel)
    {
        this.Channel = channel;

        //Unused as this is the only root
        this.ProviderPath = "SyncGroup";
    }

    public override IAsyncEnumerable<FileItem> GetFilesAsync(
        FolderItem parent,
        CancellationToken token,
        PauseToken pauseToken
    )
    {
        //subfolder relative path
        var subfolder = parent.Path.Replace(this.Root.Name, "").TrimStart(new[] { '\\', '/' });

        //get the sub sync groups
        var files = GetLocalFiles(subfolder);
        
        return LoadItems<FileItem>(parent, files);
    }

    private async IAsyncEnumerable<T> LoadItems<T>(FolderItem parent, IEnumerable<string> items) where T : MediaBrowserItem
    {
        foreach (var item in items)
        {
            // Items are built lazily, one per step of the enumeration; the cast throws if the
            // factory returns something other than T.
            var mediaItem = (T)_itemFactory.Create(parent, item, Channel.Card);

            yield return mediaItem;
        }
    }

    private IEnumerable<string> GetLocalFiles(string path)
    {
        List<string> mediaItems = new List<string>();

        //Get each item
        foreach (var item in _fakeItems)
        {
            //Syncgroup
            var itemType = ItemTypes.SyncList;

            //serialized MediaBrowserItemBase
            var str = $"{(int)itemType},\"{item}\"";

            mediaItems.Add(str);
        }

        return mediaItems;
    }

    public override async Task<SynchronisedGroupItem> AddNewSyncGroupAsync(string name)
    {
        var syncGroup =  await base.AddNewSyncGroupAsync(name);
        _fakeItems.Add(name);
        return syncGroup;
    }
}
