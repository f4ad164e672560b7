using System.Threading.Tasks;
using Panther.Core.Messaging.Messages;

namespace Panther.Core.Devices.Controllers
{
    public class ConsoleController : ControllerBase, IConsoleController
    {
        /// <summary>
        /// The text goes to the unit as typed; the exchange shows in the console log.
        /// </summary>
        public Task SendCommand(string command)
        {
            return MessageProcessor.SendAsync(new CommandMessage { CommandText = command.Trim() }, true);
        }
    }
}
