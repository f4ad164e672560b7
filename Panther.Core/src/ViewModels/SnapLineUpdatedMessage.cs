/*
 * Carries only its sender, so its type alone is the signal.
 */
using MvvmCross.Plugin.Messenger;

namespace Panther.Core.ViewModels
{
    public class SnapLineUpdatedMessage : MvxMessage
    {
        public SnapLineUpdatedMessage(object sender) : base(sender)
        {

        }
    }
}
