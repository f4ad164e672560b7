/*
 * After the shared VPS configuration load, makes sure the device configuration holds a
 * RefLock1InputCard, creating one in slot 7 when no such card is found among its input cards.
 */
using Panther.Core.Model;
using Panther.Core.Model.Cards;
using Panther.Core.Providers;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Panther.Core.Services.Products
{
    public class VPS10ProductServiceVariant : VPSXXProductServiceVariant
    {
        protected override async Task OnConfigurationLoaded(Devices.DeviceConfiguration configuration)
        {
            await base.OnConfigurationLoaded(configuration);
            AddRefLockIfMissing(configuration);
        }

        private void AddRefLockIfMissing(Devices.DeviceConfiguration configuration)
        {
            var card = configuration.AllInputCards.OfType<RefLock1InputCard>().FirstOrDefault();
            if (card == null)
            {
                // If no slot numbered 7 exists, nothing is added and the configuration stays
                // without the card.
                var slot = configuration.Slots.FirstOrDefault(s => s.Number == 7);
                if (slot != null)
                {
                    var factory = new CardFactory();
                    // The factory result is cast directly, so a result that is not a
                    // RefLock1InputCard throws InvalidCastException instead of giving null.
                    card = (RefLock1InputCard)factory.Create(configuration.ModelBuilder, "REFLOCK 1-IN", (configuration, slot));
                    slot.Card = card;
                }
            }
        }
    }
}
