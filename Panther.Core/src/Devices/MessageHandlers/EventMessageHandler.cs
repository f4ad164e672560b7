/*
 * Recognises lines from the unit that begin with the event prefix and passes the given handler to
 * the base class.
 */
using Panther.Core.Messaging.Handlers;

namespace Panther.Core.Devices.MessageHandlers
{
    public class EventMessageHandler : MessageHandler
    {
        /// <summary>
        /// Matched case-sensitively at the line start, including the trailing space.
        /// </summary>
        public const string Prefix = "!Event : ";

        public EventMessageHandler(Func<string, bool> handler) : base(handler)
        {
        }

        public override bool CanHandle(string line)
        {
            return line.StartsWith(Prefix);
        }
    }
}
