/*
 * Carries only its sender, so the message type is the whole signal to subscribers.
 */
using MvvmCross.Plugin.Messenger;

namespace Panther.Core.ViewModels
{
    public class EditorPixelModeChangedMessage : MvxMessage
    {
        public EditorPixelModeChangedMessage(object sender) : base(sender)
        {
        }
    }
}
