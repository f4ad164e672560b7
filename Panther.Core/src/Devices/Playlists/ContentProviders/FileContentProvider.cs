using MvvmCross;
using Panther.Core.Extensions;
using Panther.Core.Helpers;
using Panther.Core.Model;
using Panther.Core.Model.Playlists.MediaBrowser;
using Panther.Core.Model.Playlists.MediaBrowser.ItemResolvers;
using Panther.Core.ViewModels.Dialogs.Playlists.ManagePlaylistsOperatingStates;
using Panther.Core.Contexts;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Panther.Core.Devices.Playlists.ContentProviders
{
    /// <summary>
    /// Lists folders and files from the device through DeviceContext.State page by page and turns
    /// each returned line into an item. Create must run before listing.
    /// </summary>
    public abstract class FileContentProvider : ContentProviderBase
    {
        /// <summary>
        /// Get the provider path
        /// </summary>
        public string ProviderPath { get; set; }

        /// <summary>
        /// Get the user root folder item, returned when the caller asks to get the user root folder items
        /// </summary>
        public FolderItem Root { get; set; }

        /// <summary>
        /// Get the media item factory
        /// </summary>
        public MediaItemFactory ItemFactory { get; set; }

        /// <summary>
        /// Get/set the device context
        /// </summary>
        public DeviceContext DeviceContext { get; set; }

        public ManagePlaylistsOperatingContext ManagePlaylistsOperatingContext { get; private set; }

        public FileContentProvider()
        {
            ItemFactory = new MediaItemFactory();
        }

        /// <summary>
        /// LoadItems dereferences DeviceContext and GetFilesAsync reads
        /// ManagePlaylistsOperatingContext, so both are null until this runs.
        /// </summary>
        public virtual void Create(DeviceContext deviceContext, Media4KInputConnector channel, ManagePlaylistsOperatingContext managePlaylistsOperatingContext)
        {
            DeviceContext = deviceContext;
            base.Channel = channel;
            ManagePlaylistsOperatingContext = managePlaylistsOperatingContext;
        }

        /// <summary>
        /// Get the folders for a specific parent
        /// </summary>
        /// <param name="parent">The parent</param>
        /// <returns>Parents</returns>
        public virtual IAsyncEnumerable<FolderItem> GetFoldersAsync(FolderItem parent, CancellationToken ct, PauseToken pt)
        {
            // A page size of 1 means one device request per item.
            return LoadItems<FolderItem>(parent, ItemTypes.Folder, 1, pt, ct);
        }

        /// <summary>
        /// Get the files for a specific parent
        /// </summary>
        /// <param name="parent">The parent</param>
        /// <returns>Files</returns>
        public virtual IAsyncEnumerable<FileItem> GetFilesAsync(FolderItem parent, CancellationToken ct, PauseToken pt)
        {
            return LoadItems<FileItem>(parent, ManagePlaylistsOperatingContext.AllItemTypes, 1, pt, ct);
        }

        /// <summary>
        /// Load iems from the devices file system
        /// </summary>
        /// <typeparam name="T">MediaBrowserItem</typeparam>
        /// <param name="parent">The parent to load the items from</param>
        /// <param name="filter">The type of item to load</param>
        /// <param name="pageSize">The size of each page - only used for folders</param>
        /// <param name="ct">A cancellation token</param>
        /// <returns>The items as an enumerable</returns>
        public async IAsyncEnumerable<T> LoadItems<T>(
            FolderItem parent,
            ItemTypes filter,
            int pageSize = 1,
            PauseToken pt = default,
            [EnumeratorCancellation] CancellationToken ct = new CancellationToken()) where T : MediaBrowserItem
        {
            // Offset of the next page on the device. It grows by pageSize after each full page.
            int fetchSize = 0;
            do
            {
                ct.ThrowIfCancellationRequested();

                // Pausing takes effect only between page requests, not between items of one page.
                await pt.WaitWhilePausedAsync();
                var items = await DeviceContext.State.ListDirectoriesAsync(Channel.Card as Media4KInputCard, ProviderPath, parent.Path, (int)filter, fetchSize, pageSize, ct);
                foreach (var item in items)
                {
                    ct.ThrowIfCancellationRequested();
                    T provider = default(T);

                    try
                    {
                        // A line the factory cannot parse is logged and skipped. It still counts
                        // toward the page size, so paging goes on.
                        provider = (T)ItemFactory.Create(parent, item, Channel.Card);
                    }
                    catch (Exception ex)
                    {
                        MvxOldLog.TaggedError(ProviderPath, $"Unable to create media item: error:\"{ex.Message}\" item:\"{item}\"");
                        continue;
                    }

                    yield return provider;
                }

                //fetch the next items
                if (items.Count >= pageSize)
                    fetchSize += pageSize;
                else
                    break;
            } while (true);
        }
    }
}
