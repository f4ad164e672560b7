using System.Collections.Generic;
using MvvmCross.IoC;
using MvvmCross.Plugin.Messenger;

namespace Panther.Core.Devices.Events
{
    /// <summary>
    /// Handles the events of one category the unit sends ("!Event : CATEGORY EVENT_NAME data").
    /// A subclass has one method per event, named after it, taking the event's data fields and
    /// returning whether it handled them.
    /// </summary>
    public abstract class EventBase
    {
        protected EventBase(string categoryId)
        {
            Category = categoryId;
        }

        public string Category { get; }

        [MvxInject]
        public IMvxMessenger Messenger { get; set; }

        /// <summary>
        /// Set by the EventManager the events are registered with.
        /// </summary>
        public DeviceController Device { get; set; }

        /// <summary>
        /// Runs the handler method named after the event; false when there is none.
        /// </summary>
        public bool Process(string eventName, IList<string> data)
        {
            var method = GetType().GetMethod(eventName, [typeof(IList<string>)]);
            if (method == null || method.ReturnType != typeof(bool))
            {
                return false;
            }

            return (bool)method.Invoke(this, [data]);
        }
    }
}
