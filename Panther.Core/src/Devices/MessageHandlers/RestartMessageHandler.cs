/*
 * Picks out device lines that announce a reboot and hands its callback to the MessageHandler base
 * unchanged.
 */
using Panther.Core.Messaging.Handlers;

namespace Panther.Core.Devices.MessageHandlers
{
    public class RestartMessageHandler : MessageHandler
    {
        public RestartMessageHandler(Func<string, bool> handler) : base(handler)
        {
        }

        public override bool CanHandle(string line)
        {
            // Any line that starts with this prefix matches, whatever follows it; a null line
            // throws NullReferenceException.
            return line.StartsWith("!Info : Rebooting");
        }
    }
}
