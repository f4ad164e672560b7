/*
 * Coalesces repeated property-change events for each object and property, and applies only the
 * latest value once the wait for that key ends. Immediate-mode syncing is suspended around that
 * write.
 */
using MvvmCross.Plugin.Messenger;
using Panther.Core.Helpers;
using Panther.Core.Devices.Scoping;
using Panther.Core.Model;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Panther.Core.Devices.Events
{
    public class EventDebouncer
    {
        Dictionary<string, EventData> _debouncers = new();

        public async Task UpdatePropertyAsync(DeviceController device, DeviceModel obj, IList<string> data)
        {
            var propertyName = data[1];
            var value = data[2];

            // The key joins the object and property names, so data ["Main","Width","10"] uses the
            // key "Main,Width", whatever the value.
            var eventName = data[0] + "," + data[1];

            // While a wait for this key is pending, a repeat event pokes it and replaces the
            // stored value. It then returns without applying anything itself.
            if (_debouncers.ContainsKey(eventName))
            {
                var eventData = _debouncers[eventName];
                eventData.Debouncer.Poke();
                eventData.PropertyValue = value;
                return;
            }

            var newEvent = new EventData(eventName, value);
            _debouncers.Add(eventName, newEvent);
            await newEvent.Debouncer.WaitAsync();
            // The entry is removed before the write, so an event arriving afterwards starts a new
            // wait.
            _debouncers.Remove(eventName);

            using var suspendImmediateMode = new SuspendImmediateMode(device);
            {
                obj?.SetPropertyFromString(propertyName, newEvent.PropertyValue, true);
            }
        }

        class EventData
        {
            public string EventKey { get; }
            public string PropertyValue { get; set; }
            public AsyncKeepAlive Debouncer { get; }

            public EventData(string eventName, string propertyValue)
            {
                EventKey = eventName;
                PropertyValue = propertyValue;
                Debouncer = new AsyncKeepAlive(500);
            }
        }
    }
}
