/*
 * Bundles the save dialog's view model, the queue to save and the new-or-existing choice into one
 * messenger message, so a single subscriber receives everything the save needs.
 */
#region

using MvvmCross.Plugin.Messenger;
using Panther.Core.Model.Playlists;

#endregion

//Message for local playlist editing
namespace Panther.Core.ViewModels.Dialogs.Mediabrowser.MediaProviderViewModels;

public class PlaylistPlayqueueSaveMessage : MvxMessage
{
    public PlaylistPlayqueueSaveMessage(
        object sender,
        SaveQueueAsPlaylistDialogViewModel details,
        ActiveQueue activeQueue,
        bool createNewPlaylist
    )
        : base(sender)
    {
        Details = details;
        ActiveQueue = activeQueue;
        CreateNewPlaylist = createNewPlaylist;
    }

    public SaveQueueAsPlaylistDialogViewModel Details { get; protected set; }

    public ActiveQueue ActiveQueue { get; protected set; }

    /// <summary>
    /// Unlike the other two properties, this one has a public setter, so any receiver can change
    /// it.
    /// </summary>
    public bool CreateNewPlaylist { get; set; }
}
