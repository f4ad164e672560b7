/*
 * Messenger message carrying nothing but its sender, for visibility changes.
 */
using MvvmCross.Plugin.Messenger;

namespace Panther.Core.ViewModels
{
    public class EditorItemVisibleChangedMessage : MvxMessage
    {
        public EditorItemVisibleChangedMessage(object sender) : base(sender)
        {
        }
    }
}
