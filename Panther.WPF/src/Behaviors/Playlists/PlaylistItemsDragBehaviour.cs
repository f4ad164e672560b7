using System.Windows.Input;
using Panther.Core.Model.DragAndDrop;
using Panther.Core.Model.Playlists;
using Panther.WPF.Behaviors.DragDrop;

namespace Panther.WPF.Behaviors.Playlists;

/// <summary>
/// Drag source for the play queue, playlist and sync group drop targets (PlaylistItemsDropBehaviour,
/// SyncGroupItemsDropBehaviour): the item pressed is recorded as ItemsControlDragBehaviour records it, in the
/// PlaylistItemDragContext those targets read.
/// </summary>
public class PlaylistItemsDragBehaviour : ItemsControlDragBehaviour
{
    /// <summary>
    /// Insert (the default) for media dragged from the media browser; Move for an entry dragged within its own
    /// list, which the targets accept only from the list they are.
    /// </summary>
    public PlaylistItemDragBehviour PlaylistItemDragBehviour { get; set; }

    protected override void OnPreviewMouseLeftButtonDown(object? sender, MouseButtonEventArgs e)
    {
        base.OnPreviewMouseLeftButtonDown(sender, e);

        if (Data != null)
        {
            Data = new PlaylistItemDragContext { Data = Data.Data, Guid = Data.Guid, PlaylistItemDragBehviour = PlaylistItemDragBehviour };
        }
    }
}
