/*
 * Before each pull, this controller does a blocking read of the device's System.Messages node and
 * looks up its MinimalImageMode entry, testing the value against YES without regard to case.
 */
using System.Threading.Tasks;
using Panther.Core.Messaging.Messages;

namespace Panther.Core.Devices.Controllers
{
    public class MessagesController : PushPullController, IMessagesController
    {
        public override int PullOrder { get => 50; }

        protected override async Task OnBeforePullAsync()
        {
            var messages = await MessageProcessor.SendAsync(new ReadMessage { CommandText = "System.Messages" }, blocking: true);
            await HandleMinimalImageModeAsync(messages);
        }

        private async Task HandleMinimalImageModeAsync(IMessage messages)
        {
            var key = nameof(MainResponse.MinimalImageMode);
            // When the key is absent, TryGetValue returns false and nothing happens; the third
            // argument is passed as true.
            if (messages.TryGetValue(key, out var value, true))
            {
                var isMinimalImageMode = value.ToUpperInvariant() == "YES";
            }
        }
    }
}
