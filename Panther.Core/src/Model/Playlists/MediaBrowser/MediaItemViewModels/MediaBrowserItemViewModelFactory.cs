/*
 * Picks a view model type by the item's runtime type, and has ObjectCreator create and start it
 * with the item passed in. An item of no listed type gives null.
 */
using Panther.Core.Providers;
using Panther.Core.ViewModels.Dialogs.Playlists.MediaBrowser.MediaItemViewModels;

namespace Panther.Core.Model.Playlists.MediaBrowser.MediaItemViewModels
{
    /// <summary>
    /// Creates the started view model that shows a media browser item.
    /// </summary>
    public class MediaBrowserItemViewModelFactory
    {
        public IMediaBrowserItemViewModel Create(MediaBrowserItem item)
        {
            // Arms are tested in order. ImageItem and VideoItem derive from FileItem, so they must
            // come before the FileItem arm, or images and videos would get the text view model.
            // Any other FileItem subclass also falls to the text view model.
            return item switch
            {
                ImageItem image => ObjectCreator.CreateAndStart<ImageMediaBrowserItemViewModel>(image),
                VideoItem video => ObjectCreator.CreateAndStart<VideoMediaBrowserItemViewModel>(video),
                FileItem file => ObjectCreator.CreateAndStart<TextMediaBrowserItemViewModel>(file),
                FolderItem folder => ObjectCreator.CreateAndStart<FolderMediaBrowserItemViewModel>(folder),
                PlaylistItem playlist => ObjectCreator.CreateAndStart<PlaylistMediaBrowserItemViewModel>(playlist),
                SynchronisedGroupItem syncGroup => ObjectCreator.CreateAndStart<SyncGroupMediaBrowserItemViewModel>(syncGroup),
                IPStreamItem ipStream => ObjectCreator.CreateAndStart<IPStreamMediaBrowserItemViewModel>(ipStream),
                Encoder100Item encoder => ObjectCreator.CreateAndStart<Encoder100MediaBrowserItemViewModel>(encoder),
                EztvChannelItem channel => ObjectCreator.CreateAndStart<EztvChannelMediaBrowserItemViewModel>(channel),
                UnknownFileSystemItem unknown => ObjectCreator.CreateAndStart<UnknownMediaBrowserItemViewModel>(unknown),
                _ => null
            };
        }
    }
}
