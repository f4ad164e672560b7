/*
 * Builds the storage item for each listing type number from a listing line, filling in its parent
 * folder, unquoted name and card. Each subclass's ID is the key MediaItemFactory looks resolvers
 * up by. A type with no resolver falls to UnknownItemResolver.
 */
using Panther.Core.Extensions;

namespace Panther.Core.Model.Playlists.MediaBrowser.ItemResolvers.SubResolvers
{
    /// <summary>
    /// Builds one kind of item from the name field (the second) of a listing line.
    /// </summary>
    public abstract class FileSystemItemResolver<T> : IItemResolver where T : FileSystemItem, new()
    {
        public abstract int ID { get; }

        public virtual MediaBrowserItem Invoke(FolderItem parent, string line, Card card)
        {
            // The item's own path is left unset, so Path is built from the parent's path and this
            // name.
            return new T { Parent = parent, Name = NameOf(line), Card = card };
        }

        /// <summary>
        /// A line with fewer than two fields throws here. Trim removes every quote at either end,
        /// so "clip.mp4" in quotes gives clip.mp4.
        /// </summary>
        protected static string NameOf(string line) => line.SplitCSV()[1].Trim('"');
    }

    public class FolderItemResolver : FileSystemItemResolver<FolderItem>
    {
        public override int ID => (int)ItemTypes.Folder;
    }

    public class FileItemResolver : FileSystemItemResolver<FileItem>
    {
        public override int ID => (int)ItemTypes.TextFile;
    }

    public class ImageItemResolver : FileSystemItemResolver<ImageItem>
    {
        public override int ID => (int)ItemTypes.ImageFile;
    }

    public class VideoItemResolver : FileSystemItemResolver<VideoItem>
    {
        public override int ID => (int)ItemTypes.VideoFile;
    }

    public class SynchronisedGroupItemResolver : FileSystemItemResolver<SynchronisedGroupItem>
    {
        public override int ID => (int)ItemTypes.SyncList;
    }

    public class UnknownItemResolver : FileSystemItemResolver<UnknownFileSystemItem>
    {
        public override int ID => (int)ItemTypes.Other;
    }
}
