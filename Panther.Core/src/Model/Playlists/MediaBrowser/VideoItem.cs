namespace Panther.Core.Model.Playlists.MediaBrowser
{
    /// <summary>
    /// A file item that goes into a queue as a video; VideoItemResolver builds it.
    /// </summary>
    public class VideoItem : FileItem
    {
        protected override ActiveItemType ActiveItemType => ActiveItemType.Video;
    }
}
