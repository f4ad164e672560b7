/*
 * Subscribes to and unsubscribes from device event categories by sending AddEvents or RemoveEvents
 * commands, with the category inserted verbatim between the parentheses.
 */
using System.Threading.Tasks;
using Panther.Core.Messaging.Messages;

namespace Panther.Core.Devices.Controllers
{
    public class EventsController : ControllerBase, IEventsController
    {
        public Task SubscribeToEventCategoryAsync(string category)
        {
            return MessageProcessor.SendAsync(new CommandMessage { CommandText = "AddEvents(" + category + ")" }, true);
        }

        public Task UnsubscribeToEventCategoryAsync(string category)
        {
            return MessageProcessor.SendAsync(new CommandMessage { CommandText = "RemoveEvents(" + category + ")" }, true);
        }
    }
}
