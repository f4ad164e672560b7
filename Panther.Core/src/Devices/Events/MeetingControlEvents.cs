using System;
using System.Collections.Generic;
using System.Linq;
using Panther.Core.Model;

namespace Panther.Core.Devices.Events
{
    // meeting control (MeetingControl.NameFormat "Control")
    public class MeetingControlEvents : EventBase
    {
        public const string CategoryID = "CONTROL";

        public MeetingControlEvents() : base(CategoryID)
        {

        }

        /// <summary>
        /// data[0] the view state being entered, data[1] its value (presenter letter or preset).
        /// </summary>
        public bool VIEW_STATE_CHANGING(IList<string> data)
        {
            Messenger.Publish(new ViewStateChangingMessage(this, Enum.Parse<MWPMeetingViewState>(data[0], true), data.ElementAtOrDefault(1)));

            return true;
        }

        public bool VIEW_STATE_CHANGED(IList<string> data)
        {
            Messenger.Publish(new ViewStateChangedMessage(this, Enum.Parse<MWPMeetingViewState>(data[0], true)));

            return true;
        }

        /// <summary>
        /// data[0] the preset number, then the presenter letters of its regions.
        /// </summary>
        public bool PRESET_CUSTOMIZED(IList<string> data)
        {
            Messenger.Publish(new PresetCustomizedMessage(this, int.Parse(data[0]), data.Skip(1).ToArray()));

            return true;
        }
    }
}
