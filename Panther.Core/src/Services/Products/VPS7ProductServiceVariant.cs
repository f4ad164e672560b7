/*
 * Same behaviour as the VPS10 variant: runs the shared VPS load, then adds a RefLock1InputCard in
 * slot 7 when the configuration has none.
 */
using Panther.Core.Model;
using Panther.Core.Model.Cards;
using Panther.Core.Providers;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Panther.Core.Services.Products
{
	public class VPS7ProductServiceVariant : VPSXXProductServiceVariant
	{
		protected override async Task OnConfigurationLoaded(Devices.DeviceConfiguration configuration)
		{
			await base.OnConfigurationLoaded(configuration);
			// Runs only after the awaited base load has completed.
			AddRefLockIfMissing(configuration);
		}

		private void AddRefLockIfMissing(Devices.DeviceConfiguration configuration)
		{
			var card = configuration.AllInputCards.OfType<RefLock1InputCard>().FirstOrDefault();
			if (card == null)
			{
				// Without a slot 7 the method returns with no card added.
				var slot = configuration.Slots.FirstOrDefault(s => s.Number == 7);
				if (slot != null)
				{
					var factory = new CardFactory();
					card = (RefLock1InputCard)factory.Create(configuration.ModelBuilder, "REFLOCK 1-IN", (configuration, slot));
					slot.Card = card;
				}
			}
		}
	}
}
