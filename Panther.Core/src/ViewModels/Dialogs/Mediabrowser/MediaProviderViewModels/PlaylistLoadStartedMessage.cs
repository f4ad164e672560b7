/*
 * Messenger message whose sole payload is a flag; senders that omit it get StartPlayback false.
 */
#region

using MvvmCross.Plugin.Messenger;

#endregion

namespace Panther.Core.ViewModels.Dialogs.Mediabrowser.MediaProviderViewModels;

public class PlaylistLoadStartedMessage : MvxMessage
{
    public PlaylistLoadStartedMessage(object sender, bool startPlayback = false) : base(sender)
    {
        StartPlayback = startPlayback;
    }

    public bool StartPlayback { get; set; }
}
