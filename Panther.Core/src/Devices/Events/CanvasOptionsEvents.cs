/*
 * Turns a canvas-options colour-range event into a CanvasOptionsColourRangeChangedMessage on the
 * messenger, carrying the event's first item as its status.
 */
using MvvmCross.Plugin.Messenger;
using System.Collections.Generic;

namespace Panther.Core.Devices.Events
{
    public class CanvasOptionsEvents : EventBase
    {
        public const string CategoryID = "CANVAS_OPTIONS";
        public CanvasOptionsEvents() : base(CategoryID)
        {

        }

        public bool COLOUR_RANGE_CHANGED(IList<string> data)
        {
            // Only the first item is read, so data must hold at least one entry; the handler
            // returns true once the message is published.
            var status = data[0];

            Messenger.Publish(new CanvasOptionsColourRangeChangedMessage(this, status));

            return true;
        }
    }

    public class CanvasOptionsColourRangeChangedMessage : MvxMessage
    {
        public string Status { get; protected set; }
        public CanvasOptionsColourRangeChangedMessage(object sender, string status)
            : base(sender)
        {
            Status = status;
        }
    }
}
