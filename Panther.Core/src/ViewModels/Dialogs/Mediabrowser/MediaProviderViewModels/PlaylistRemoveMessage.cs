/*
 * Same shape as PlaylistEditMessage, but a separate type, so messenger subscriptions for removal
 * and for editing stay apart.
 */
#region

using MvvmCross.Plugin.Messenger;
using Panther.Core.Model.Playlists.MediaBrowser;

#endregion

//Message for local playlist editing
namespace Panther.Core.ViewModels.Dialogs.Mediabrowser.MediaProviderViewModels;

public class PlaylistRemoveMessage : MvxMessage
{
    public PlaylistRemoveMessage(object sender, PlaylistItem item) : base(sender)
    {
        Item = item;
    }

    public PlaylistItem Item { get; protected set; }
}
