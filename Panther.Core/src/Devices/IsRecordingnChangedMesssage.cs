/*
 * Message for the MvvmCross messenger that carries its sender and a boolean recording state for
 * subscribers.
 */
using MvvmCross.Plugin.Messenger;

namespace Panther.Core.Devices
{
    public class IsRecordingnChangedMesssage : MvxMessage
    {
        public IsRecordingnChangedMesssage(object sender, bool state)
            : base(sender)
        {
            State = state;
        }

        public bool State { get; private set; }
    }
}
