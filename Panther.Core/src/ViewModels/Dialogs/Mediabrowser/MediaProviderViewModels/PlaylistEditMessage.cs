/*
 * Wraps one PlaylistItem in an MvxMessage so the messenger can pass it, with its sender, to
 * subscribers.
 */
#region

using MvvmCross.Plugin.Messenger;
using Panther.Core.Model.Playlists.MediaBrowser;

#endregion

//Message for local playlist editing
namespace Panther.Core.ViewModels.Dialogs.Mediabrowser.MediaProviderViewModels;

public class PlaylistEditMessage : MvxMessage
{
    public PlaylistEditMessage(object sender, PlaylistItem item) : base(sender)
    {
        Item = item;
    }

    /// <summary>
    /// Set in the constructor; only subclasses can replace it, and null is not rejected.
    /// </summary>
    public PlaylistItem Item { get; protected set; }
}
