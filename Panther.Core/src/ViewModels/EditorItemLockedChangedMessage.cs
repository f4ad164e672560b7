/*
 * Messenger message carrying nothing but its sender, for lock changes.
 */
using MvvmCross.Plugin.Messenger;

namespace Panther.Core.ViewModels
{
    public class EditorItemLockedChangedMessage : MvxMessage
    {
        public EditorItemLockedChangedMessage(object sender) : base(sender)
        {
        }
    }
}
