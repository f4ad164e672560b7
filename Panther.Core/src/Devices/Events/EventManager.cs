/*
 * Turns the unit's event lines into calls on the EventBase registered for each category. The
 * constructor hooks a handler into the device's message processor that strips the prefix and calls
 * ProcessEvent. ProcessEvent parses the line, then either holds it (between QueueEvents and
 * ReleaseEvents) or writes it to a channel. One background loop reads that channel and dispatches
 * each event in turn, logging unparsed lines, unhandled events and handler exceptions. Subscribing
 * asks the unit itself to start or stop sending a category.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Channels;
using System.Threading.Tasks;
using MvvmCross;
using Panther.Core.Devices.Controllers;
using Panther.Core.Devices.MessageHandlers;

namespace Panther.Core.Devices.Events
{
    /// <summary>
    /// Routes the unit's events to the EventBase registered for their category, one at a time and
    /// in the order received, away from the connection's read loop. While queuing (during a pull,
    /// for instance) events are kept and handled when released.
    /// </summary>
    public class EventManager
    {
        const string LogTag = "emh";

        /// <summary>
        /// Keyed by Category; a concurrent dictionary because the dispatch loop reads it on another
        /// thread while Register and Unregister may change it.
        /// </summary>
        private readonly ConcurrentDictionary<string, EventBase> _events = new();
        /// <summary>
        /// Holds events while IsQueuing; only touched under _queueLock.
        /// </summary>
        private readonly Queue<EventLine> _queued = new();
        /// <summary>
        /// DispatchAsync is the only reader, which keeps events handled one at a time and in the
        /// order written.
        /// </summary>
        private readonly Channel<EventLine> _pending = Channel.CreateUnbounded<EventLine>(new UnboundedChannelOptions { SingleReader = true });
        private readonly object _queueLock = new();

        public EventManager(DeviceController device)
        {
            Device = device;
            Device.MessageProcessor.RegisterMessageHandler(new EventMessageHandler(line =>
            {
                // Leaves "CATEGORY EVENT_NAME data" for ProcessEvent; true is returned for every
                // event line, even one that fails to parse.
                ProcessEvent(line[EventMessageHandler.Prefix.Length..]);
                return true;
            }));
            // Started once and not awaited; the loop runs as long as the channel yields events,
            // and this class never completes it.
            Task.Run(DispatchAsync);
        }

        public DeviceController Device { get; private set; }

        public bool IsQueuing { get; private set; }

        public IEnumerable<string> Categories => _events.Keys;

        public void Register(EventBase events)
        {
            events.Device = Device;
            // A second registration for the same category replaces the first handler, whose Device
            // link is left set.
            _events[events.Category] = events;
        }

        public void Unregister(string category)
        {
            if (_events.TryRemove(category, out var events))
            {
                events.Device = null;
            }
        }

        /// <summary>
        /// Asks the unit to send the events of the category (AddEvents).
        /// </summary>
        public Task SubscribeAsync(string category)
        {
            return Device.Controllers.Get<IEventsController>().SubscribeToEventCategoryAsync(category);
        }

        public Task UnsubscribeAsync(string category)
        {
            return Device.Controllers.Get<IEventsController>().UnsubscribeToEventCategoryAsync(category);
        }

        /// <summary>
        /// Subscribes every registered category.
        /// </summary>
        public async Task SubscribeAllAsync()
        {
            // Copies the keys so the awaited calls walk a fixed list even if categories change
            // meanwhile; subscriptions go one after another.
            foreach (var category in Categories.ToList())
            {
                await SubscribeAsync(category);
            }
        }

        public void QueueEvents()
        {
            lock (_queueLock)
            {
                IsQueuing = true;
            }
        }

        /// <summary>
        /// Stops queuing and hands the kept events on, oldest first.
        /// </summary>
        public void ReleaseEvents()
        {
            lock (_queueLock)
            {
                // Draining under the lock ProcessEvent also takes means an event arriving now
                // waits and lands after the kept ones, so order holds.
                IsQueuing = false;
                while (_queued.Count > 0)
                {
                    _pending.Writer.TryWrite(_queued.Dequeue());
                }
            }
        }

        /// <summary>
        /// Takes an event as the unit words it after "!Event : ": "CATEGORY EVENT_NAME field,field,…".
        /// A field holding commas or spaces is in double quotes.
        /// </summary>
        public void ProcessEvent(string text)
        {
            if (!EventLine.TryParse(text, out var eventLine))
            {
                MvxOldLog.TaggedWarning(LogTag, $"Event not understood: {text}");
                return;
            }

            lock (_queueLock)
            {
                if (IsQueuing)
                {
                    _queued.Enqueue(eventLine);
                }
                else
                {
                    _pending.Writer.TryWrite(eventLine);
                }
            }
        }

        private async Task DispatchAsync()
        {
            await foreach (var eventLine in _pending.Reader.ReadAllAsync())
            {
                try
                {
                    // An unknown category and a category with no bool method named after the event
                    // both end here with only a trace log.
                    if (!_events.TryGetValue(eventLine.Category, out var events) || !events.Process(eventLine.Name, eventLine.Data))
                    {
                        MvxOldLog.TaggedTrace(LogTag, $"No handler for event {eventLine.Category} {eventLine.Name}");
                    }
                }
                catch (Exception ex)
                {
                    // Catching here stops one failing handler from ending the loop, so later
                    // events still run.
                    MvxOldLog.TaggedError(LogTag, $"Event {eventLine.Category} {eventLine.Name} failed: {ex}");
                }
            }
        }

        private sealed record EventLine(string Category, string Name, IList<string> Data)
        {
            public static bool TryParse(string text, out EventLine eventLine)
            {
                eventLine = null;
                // E.g. `CANVAS  PROPERTY_CHANGED c1, "a,b", x` splits to "CANVAS",
                // "PROPERTY_CHANGED" and `c1, "a,b", x`; repeated spaces between the first two
                // words are dropped, and SplitFields then gives c1, a,b and x.
                var parts = text.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length < 2)
                {
                    return false;
                }

                // With no third part, Data is an empty list rather than null.
                eventLine = new EventLine(parts[0], parts[1], parts.Length > 2 ? SplitFields(parts[2]) : new List<string>());
                return true;
            }

            private static List<string> SplitFields(string text)
            {
                var fields = new List<string>();
                var field = new StringBuilder();
                var quoted = false;

                for (var i = 0; i < text.Length; i++)
                {
                    var c = text[i];
                    // Inside quotes a backslash copies the next character literally, so \" adds a
                    // quote; outside quotes, or as the last character, the backslash itself is
                    // kept.
                    if (c == '\\' && quoted && i + 1 < text.Length)
                    {
                        field.Append(text[++i]);
                    }
                    else if (c == '"')
                    {
                        // Quote marks are not copied; they only switch whether commas split.
                        quoted = !quoted;
                    }
                    else if (c == ',' && !quoted)
                    {
                        fields.Add(field.ToString().Trim());
                        field.Clear();
                    }
                    else
                    {
                        field.Append(c);
                    }
                }

                // The last field is always added, so "a," gives "a" and "", and text with no
                // commas gives one field.
                fields.Add(field.ToString().Trim());
                return fields;
            }
        }
    }
}
