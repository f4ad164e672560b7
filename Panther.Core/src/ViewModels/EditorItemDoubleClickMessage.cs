/*
 * Carries nothing but its sender, so subscribers react to the message type alone.
 */
using MvvmCross.Plugin.Messenger;

namespace Panther.Core.ViewModels
{
    public class EditorItemDoubleClickMessage : MvxMessage
    {
        public EditorItemDoubleClickMessage(object sender) : base(sender) { }
    }
}
