using Panther.Core.Extensions;
using Panther.Core.Model.Playlists.MediaBrowser.ItemResolvers.SubResolvers;

namespace Panther.Core.Model.Playlists.MediaBrowser.ItemResolvers
{
    /// <summary>
    /// Turns a line of a storage listing, "type,"name",size,width,height,frame rate,seconds,bit
    /// rate,codec" (a sync group has only type and name), into the browser item its type names.
    /// </summary>
    public class MediaItemFactory
    {
        private readonly IItemResolver _unknownItemResolver = new UnknownItemResolver();
        private readonly Dictionary<int, IItemResolver> _resolvers = new IItemResolver[]
        {
            new FolderItemResolver(),
            new FileItemResolver(),
            new ImageItemResolver(),
            new VideoItemResolver(),
            new SynchronisedGroupItemResolver()
        }.ToDictionary(r => r.ID);

        /// <summary>
        /// A type that is not a number throws; a number of no known type gives an
        /// UnknownFileSystemItem.
        /// </summary>
        public MediaBrowserItem Create(FolderItem parent, string line, Card card = null)
        {
            var type = int.Parse(line.SplitCSV()[0]);
            return _resolvers.GetValueOrDefault(type, _unknownItemResolver).Invoke(parent, line, card);
        }
    }
}
