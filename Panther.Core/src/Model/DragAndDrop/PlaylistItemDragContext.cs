using Panther.Core.Model.Playlists;

namespace Panther.Core.Model.DragAndDrop
{
    /// <summary>
    /// A media item dragged onto a playlist or the play queue, and whether it is inserted or replaces.
    /// </summary>
    public class PlaylistItemDragContext : DragContext
    {
        public PlaylistItemDragBehviour PlaylistItemDragBehviour { get; set; }
    }

    /// <summary>
    /// A playlist item dropped at InsertIndex of the play queue or a playlist.
    /// </summary>
    public class ActiveQueueDropContext
    {
        public IPlaylistDroppableItem ActiveQueueItem { get; set; }

        public int InsertIndex { get; set; }

        public PlaylistItemDragBehviour PlaylistItemDragBehviour { get; set; }
    }
}
