/*
 * Messenger message that carries, with its sender, a flag telling whether a drag has started.
 */
using MvvmCross.Plugin.Messenger;

namespace Panther.Core.ViewModels.Dialogs.Playlists
{
    public class DragStartedChangedMessage : MvxMessage
    {
        public DragStartedChangedMessage(object sender, bool isDragStarted)
            : base(sender)
        {
            IsDragStarted = isDragStarted;
        }

        public bool IsDragStarted { get; private set; }
    }
}
