/*
 * Picks out device lines that announce an automatic user logout and hands its callback to the
 * MessageHandler base unchanged.
 */
using Panther.Core.Messaging.Handlers;

namespace Panther.Core.Devices.MessageHandlers
{
    public class AutomaticLogoutMessageHandler : MessageHandler
    {
        public AutomaticLogoutMessageHandler(Func<string, bool> handler) : base(handler)
        {
        }

        public override bool CanHandle(string line)
        {
            // Only the start of the line is compared, so any text after the notice still matches;
            // a null line throws.
            return line.StartsWith("!Info : User Automatically Logged Out");
        }
    }
}
