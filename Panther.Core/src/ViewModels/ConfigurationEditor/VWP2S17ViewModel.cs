using System.Collections.Generic;
using System.Linq;
using System.Text;
using Panther.Core.Extensions;
using Panther.Core.Model;
using Panther.Core.Model.ProductCode;

namespace Panther.Core.ViewModels.ConfigurationEditor
{
    /// <summary>
    /// VWP2S17 rulebase: every one of the 17 slots takes a supported input or output card, one product
    /// code character per slot. Cut-down models name their input and output slots, which then only
    /// take cards of that kind.
    /// </summary>
    public class VWP2S17ViewModel : RuledBasedConfigurationViewModel
    {
        // NOTE: 1 based slot numbering (true slot numbers).
        protected int[] _outputSlots = [];
        protected int[] _inputSlots = [];
        private string _productCode;

        protected override string ProductCodeModelNumber => "CM2-547-";

        protected override int SupportedProductCodeVersion => 2;

        public IEnumerable<SlotViewModel> InputSlotsViewModels => SlotViewModels.Where(s => _inputSlots.Contains(s.Number));

        public IEnumerable<SlotViewModel> OutputSlotsViewModels => SlotViewModels.Where(s => _outputSlots.Contains(s.Number));

        public override string ProductCode
        {
            get => _productCode;
            set
            {
                // A typed code is loaded into the slots of a new configuration; errors are kept against ProductCode.
                if (SetProperty(ref _productCode, value, nameof(ProductCode)) && IsNewConfig && LoadProductCode(value))
                {
                    RemoveError(nameof(ProductCode));
                    ApplyRules();
                }
            }
        }

        protected override void OnAfterPopulateViewModels()
        {
            SlotViewModels.ForEach(s => s.SupportedCards.RemoveAll(c => c is not IVWP2S17SupportCard));
            ChangeableSlotViewModels = SlotViewModels.ToList();
        }

        protected override void OnCreateRules()
        {
            InputSlotsViewModels.ForEach(s => s.AllowedCardCategories = AllowedCardCategory.Input);
            OutputSlotsViewModels.ForEach(s => s.AllowedCardCategories = AllowedCardCategory.Output);
        }

        protected override void OnGenerateProductCode()
        {
            ProductCode = CurrentProductCodeVersion.GenerateProductCode();
        }

        /// <summary>
        /// One character per slot, in slot order.
        /// </summary>
        public override string GenerateSlotProductCodes()
        {
            var slotCodes = new StringBuilder();

            foreach (var slotViewModel in ChangeableSlotViewModels)
            {
                slotCodes.Append(slotViewModel.Card.ProductIDCode);
            }

            return slotCodes.ToString();
        }

        public override bool TryLoadSlotsFromProductCode(string slotCodes)
        {
            for (var i = 0; i < slotCodes.Length && i < ChangeableSlotViewModels.Count; i++)
            {
                var card = ChangeableSlotViewModels[i].SupportedCards.FirstOrDefault(c => c.ProductIDCode == slotCodes[i].ToString());
                if (card == null)
                {
                    AddError($"Module code [{slotCodes[i]}] not supported in slot [{i + 1}]", nameof(ProductCode));
                    return false;
                }

                ChangeableSlotViewModels[i].Card = card;
            }

            return true;
        }

        protected override VWPConfigurationExport OnCreateConfigurationExport()
        {
            return new VWP2ConfigurationExport(ProductCode, Name, Configuration.Name, null, null);
        }
    }
}
