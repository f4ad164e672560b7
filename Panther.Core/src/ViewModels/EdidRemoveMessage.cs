/*
 * A messenger message whose only content is its sender.
 */
using MvvmCross.Plugin.Messenger;

namespace Panther.Core.ViewModels
{
    public class EdidRemoveMessage : MvxMessage
    {
        public EdidRemoveMessage(object sender) : base(sender)
        {
        }
    }
}
