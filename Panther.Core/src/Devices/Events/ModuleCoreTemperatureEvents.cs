using System.Collections.Generic;
using System.Linq;
using Panther.Core.Model;

namespace Panther.Core.Devices.Events
{
    // a module's core temperature alerts (asked for while a module's settings are shown)
    public class ModuleCoreTemperatureEvents : EventBase
    {
        public const string CategoryID = "MODULE_CORE_TEMPERATURE";

        public ModuleCoreTemperatureEvents() : base(CategoryID)
        {

        }

        /// <summary>
        /// data[0] is the card ("Slot3"), data[1] its alerts as Carddata.Alerts reads them, data[2] its core
        /// temperature (degrees Celsius); both go into the card's slot data, which the message reads.
        /// </summary>
        public bool ALERT(IList<string> data)
        {
            // Cards are matched by full name; an unknown name is not handled.
            var card = Device.Configuration?.AllCards.FirstOrDefault(c => c?.FullName == data[0]);
            if (card?.Slot?.Carddata is not { } carddata)
            {
                return false;
            }

            carddata.SetPropertyFromString(nameof(Carddata.Alerts), data[1], true);
            carddata.SetPropertyFromString(nameof(Carddata.CoreTemperature), data[2], true);

            Messenger.Publish(new ModuleCoreTemperatureAlertMessage(this, card));

            return true;
        }
    }
}
