/*
 * Two drag behaviours; Insert is zero, so an unset value reads Insert.
 */
namespace Panther.Core.Model.Playlists
{
    public enum PlaylistItemDragBehviour
    {
        Insert,
        Move
    }
}
