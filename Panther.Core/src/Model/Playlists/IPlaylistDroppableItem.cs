namespace Panther.Core.Model.Playlists
{
    /// <summary>
    /// Marks a dragged item that can be dropped onto a playlist or the play queue.
    /// </summary>
    public interface IPlaylistDroppableItem
    {
    }
}
