using MvvmCross.Plugin.Messenger;
using Panther.Core.Model;

namespace Panther.Core.Devices.Events
{
    /// <summary>
    /// The meeting view is changing to State; Value is the state's argument as the unit sent it.
    /// </summary>
    public class ViewStateChangingMessage : MvxMessage
    {
        public ViewStateChangingMessage(object sender, MWPMeetingViewState state, string value) : base(sender)
        {
            State = state;
            Value = value;
        }

        public MWPMeetingViewState State { get; }

        public string Value { get; }
    }

    /// <summary>
    /// The meeting view has changed to State.
    /// </summary>
    public class ViewStateChangedMessage : MvxMessage
    {
        public ViewStateChangedMessage(object sender, MWPMeetingViewState state) : base(sender)
        {
            State = state;
        }

        public MWPMeetingViewState State { get; }
    }
}
