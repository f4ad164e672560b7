/*
 * Configuration-editor view model built on the VWP2S17 one, with input slots 10 and 11 and output
 * slot 17. It filters each slot's cards by type and seeds default cards in a new configuration. It
 * clears Is700WPsuEnforced after the base rules, and fills slots from a product code in which each
 * character position maps to one slot.
 */
using System.Linq;
using Panther.Core.Extensions;
using Panther.Core.Model;
using Panther.Core.Model.ProductCode;
using Panther.Core.Providers;
using Panther.Core.Resources;

namespace Panther.Core.ViewModels.ConfigurationEditor
{
    public class VWP2S3ViewModel : VWP2S17ViewModel
	{
		public VWP2S3ViewModel()
		{
			// NOTE: ModelController base class uses 1 based slot numbering (true slot numbers).
			_outputSlots = new int[] { 17 };
			_inputSlots = new int[] { 10, 11 };
		}

		//------------------------------------------------
		protected override string ProductCodeModelNumber { get { return "CM2-541-"; } }
        public override int RequiredPowerWatts => 400;
        protected override int SupportedProductCodeVersion => 2;

        //------------------------------------------------
        protected override void OnAfterPopulateViewModels()
		{
			base.OnAfterPopulateViewModels();
			// remove any cards from input and ouput slots that can not be used (mixed input and output cards)
			InputSlotsViewModels.ForEach(s => s.SupportedCards.RemoveAll(c => !(c is InputCard)));
			OutputSlotsViewModels.ForEach(s => s.SupportedCards.RemoveAll(c => !(c is OutputCard)));
		}

		//------------------------------------------------
		protected override void OnCreateRules()
		{
			base.OnCreateRules();
			// Defaults are seeded only for a new configuration. Slot 10 loses the HDMI4K4 input
			// card and takes its first remaining card. Slot 11 is limited to a freshly built
			// HDMI4K4 card. Slot 17 takes its first supported card.
			if (IsNewConfig)
			{
				var slotViewmodel2 = SlotViewModels.First(s => s.Number == 10);
				slotViewmodel2.SupportedCards.RemoveAll(c => c is HDMI4K4InputCard);
				slotViewmodel2.Card = slotViewmodel2.SupportedCards.FirstOrDefault();
				var slotViewmodel1 = SlotViewModels.First(s => s.Number == 11);
				var hd1Card = Configuration.ModelBuilder.Create<HDMI4K4InputCard>(
					new { Configuration, Slot = slotViewmodel1.Slot });
				slotViewmodel1.SupportedCards.Clear();
				slotViewmodel1.SupportedCards.Add(hd1Card);
				slotViewmodel1.Card = hd1Card;
				slotViewmodel1.AllowedCardCategories = AllowedCardCategory.Input_HB;
				var slotViewmodel3 = SlotViewModels.First(s => s.Number == 17);
				slotViewmodel3.Card = slotViewmodel3.SupportedCards.FirstOrDefault();
			}
		}

		//------------------------------	------------------
		protected override void OnApplyRules()
		{
			base.OnApplyRules();
			// This is set after the base rules run, so any value they assign is overridden.
			Is700WPsuEnforced = false;
		}

		//------------------------------------------------
		public override bool TryLoadSlotsFromProductCode(string slotCodes)
		{
			// Character index i maps to slot i + 1. Index 13 is skipped, and index 12 is read
			// along with the listed slots; for example, index 16 picks slot 17's card. The first
			// unmatched code adds an error and returns false, and cards already set for earlier
			// indexes stay in place.
			for (var i = 0; i < slotCodes.Length; ++i)
			{
				if (i != 13)
				{
					if (_inputSlots.Concat(_outputSlots).Contains(i + 1) || i == 12)
					{
						var card = SlotViewModels[i].SupportedCards.FirstOrDefault(c => c.ProductIDCode == slotCodes[i].ToString());
						if (card == null)
						{
							AddError(string.Format("Module code [{0}] not supported in slot [{1}]", slotCodes[i], i + 1), "ProductCode");
							return false;
						}
						SlotViewModels[i].Card = card;
					}
				}
			}
			return true;
		}

		//------------------------------------------------
		protected override VWPConfigurationExport OnCreateConfigurationExport()
		{
			return new VWP2S3ConfigurationExport(ProductCode, Name, Configuration.Name);
		}
	}
}
