using System.Collections.Generic;
using System.Linq;
using MvvmCross;
using Panther.Core.Model;
using Panther.Core.Model.Playlists.MediaBrowser;
using Panther.Core.Model.Playlists.MediaBrowser.ItemResolvers;
using Panther.Core.Stores.IO;
using System;
using System.Threading;
using System.Timers;
using Panther.Core.Helpers;
using Panther.Core.Providers;

namespace Panther.Core.Devices.Playlists.ContentProviders
{
    public class FakeUSBContentProvider : USBContentProvider
    {
        private IFileStore _fileStore;
        private MediaItemFactory _itemFactory;
        public  string FakeRoot { get; set; } = "C:/FakeUSB";

        public FakeUSBContentProvider(IFileStore fileStore)
        {
            Name = "USB local (fake)";
            _fileStore = fileStore;
            _itemFactory = new MediaItemFactory();
            // Incoming paths begin with Root.Name, which is stripped before FakeRoot is prepended,
            // so the root item keeps an empty Path.
            Root = ObjectCreator.Create<FolderItem>(new
            {
                Parent = (FolderItem)null,
                Name = "usb0",
                Path = ""
            });
        }

        public void Create(Media4KInputConnector channel)
        {
            base.Channel = channel;
            ProviderPath = "USB";
        }

        public override IAsyncEnumerable<FolderItem> GetFoldersAsync(FolderItem parent, CancellationToken token, PauseToken pauseToken)
        {
            // remove the base path and the root folder as the start of the path, we already have it in the root var
            var path = parent.Path.Replace(Root.Name, "").TrimStart('\\', '/');
            var items = GetLocalFolders(path);

            // create a folder item from each of the get folders and return it as an async enumerable
            return this.LoadItems<FolderItem>(parent, items);
        }

        public override IAsyncEnumerable<FileItem> GetFilesAsync(FolderItem parent, CancellationToken token, PauseToken pauseToken)
        {
            // remove the base path and the root folder as the start of the path, we already have it in the root var
            var path = parent.Path.Replace(Root.Name, "").TrimStart('\\', '/');
            var items = GetLocalFiles(path);

            // create a file item from each of the get files and return it as an async enumerable
            return this.LoadItems<FileItem>(parent, items);
        }

        /// <summary>
        /// Items come out without awaiting and the tokens are ignored. A line the factory rejects
        /// ends the enumeration with its exception instead of being skipped.
        /// </summary>
        private async IAsyncEnumerable<T> LoadItems<T>(FolderItem parent, IEnumerable<string> items) where T : MediaBrowserItem
        {
            foreach (var item in items)
                yield return (T)_itemFactory.Create(parent, item);
        }

        private IEnumerable<string> GetLocalFolders(string path)
        {
            // get the local media folder to fetch the folders from
            path = _fileStore.PathCombine(FakeRoot, path);

            var res = new List<string>();
            foreach (var d in _fileStore.GetDirectories(path))
            {
                // type,name,size,w,h,frame rate,seconds,bit rate,codec
                var type = ItemTypes.Folder;
                var name = d.Replace(path, "").TrimStart('\\', '/');

                // Folders carry zeros in every numeric field. The field order must match what
                // MediaItemFactory parses.
                var line = $"{(int)type},\"{name}\",0,0,0,0,0,0,0";
                res.Add(line);
            }
            return res;
        }

        private IEnumerable<string> GetLocalFiles(string path)
        {
            path = _fileStore.PathCombine(FakeRoot, path);

            var res = new List<string>();
            foreach (var f in _fileStore.GetFiles(path))
            {
                // type,name,size,w,h,frame rate,seconds,bit rate,codec
                var p = _fileStore.GetExtendedProperties(f);
                var type = GetItemType(p["Type"]);
                var name = f.Replace(path, "").TrimStart('\\', '/');
                var size = long.Parse(p["Size"]);
                var w = p["Width"];
                var h = p["Height"];
                var seconds = (long)0;
                var frameRate = (double)0;
                var bitRate = (double)0;
                // Non-video files keep zero duration, frame rate and bit rate, and codec "0".
                var codec = "0";
                if (type == ItemTypes.VideoFile)
                {
                    // Integer division by 10,000,000 truncates, e.g. a Duration of 1,234,567,890
                    // gives 123 seconds.
                    seconds = (long.Parse(p["Duration"])/10000) / 1000;
                    // Divided by 1000 and rounded to two places, e.g. 29970 becomes 29.97.
                    frameRate = Math.Round(double.Parse(p["FrameRate"])/1000, 2);
                    bitRate = double.Parse(p["BitRate"]);
                    codec = p["Codex"];
                }
                var line = $"{(int)type},\"{name}\",{size},{w},{h},{frameRate},{seconds},{bitRate},{codec}";

                res.Add(line);
            }
            return res;
        }

        /// <summary>
        /// Any type other than "Image" or "Video", including null, maps to Other.
        /// </summary>
        private ItemTypes GetItemType(string type)
        {
            if (type == "Image")
                return ItemTypes.ImageFile;
            else if (type == "Video")
                return ItemTypes.VideoFile;

            return ItemTypes.Other;

        }
    }
}
