/*
 * Messenger message that carries nothing but its sender; its type alone is the signal.
 */
using MvvmCross.Plugin.Messenger;

namespace Panther.Core.Services
{
    public class ClipboardSetMessage : MvxMessage
    {
        public ClipboardSetMessage(object sender) : base(sender)
        {
        }
    }
}
