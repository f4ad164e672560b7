/*
 * Messenger message for a module core temperature alert. Alerts and CoreTemperature are read from
 * the card's slot data on each access, not captured when the message is sent.
 */
using MvvmCross.Plugin.Messenger;
using Panther.Core.Model;

namespace Panther.Core.Devices.Events
{
    public class ModuleCoreTemperatureAlertMessage : MvxMessage
    {
        public Card Card { get; protected set; }
        public ModuleHealthAlerts Alerts => Card.Slot.Carddata.Alerts;
        public int CoreTemperature => Card.Slot.Carddata.CoreTemperature;

        public ModuleCoreTemperatureAlertMessage(object sender, Card card)
            : base(sender)
        {
            Card = card;
        }
    }
}
