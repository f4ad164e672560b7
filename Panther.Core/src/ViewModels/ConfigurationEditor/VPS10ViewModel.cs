/*
 * Configures a chassis whose input slots (3, 4, 5, 6, 11, 12) and output slots (1, 2, 10) are
 * fixed by number, narrows each slot's card list, builds rules for its single product, and
 * converts between slot cards and a product code. Setting ProductCode on a new configuration loads
 * it through OnLoadProductCode, which picks a generator from the code's version character,
 * validates and loads, then upgrades to version 1 if needed and reapplies rules. Changing the PSU
 * or filter flags regenerates the code, which is written back through the ProductCode setter.
 * Exports build a parts list grouped by card type.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Panther.Core.Extensions;
using Panther.Core.Model;
using Panther.Core.Model.ProductCode;
using Panther.Core.Providers;

namespace Panther.Core.ViewModels.ConfigurationEditor
{
    public class VPS10ViewModel : RuledBasedConfigurationViewModel
    {
        /// <summary>
        /// Slot numbers matched against SlotViewModel.Number by the filters below, not list
        /// positions.
        /// </summary>
        protected int[] _outputSlots;
        protected int[] _inputSlots;
        private int _availableCanvasCount;
        private string _productCode;
        private bool _hasRedundantPSU;
        private bool _hasFilterAssembly;
        /// <summary>
        /// Blocks re-entry into OnApplyRules while a pass is running; it is cleared in a finally
        /// block, so an exception cannot leave rules permanently disabled.
        /// </summary>
        private bool _applyingRules;

        public ObservableCollection<BaseProductViewModel> ProductViewModels { get; } = new();

        public VPS10ViewModel()
        {
            _outputSlots = [1, 2, 10];
            _inputSlots = [3, 4, 5, 6, 11, 12];
        }

        /// <summary>
        /// The "NONE-" fallback is also the prefix UpdateProductCodeVersion matches when no product
        /// is selected.
        /// </summary>
        protected override string ProductCodeModelNumber => SelectedProduct?.ProductCodeModelNumber ?? "NONE-";

        protected override string ProductMainBoardCode => SelectedProduct?.ProductMainBoardCode ?? "0";

        public override string Name => base.Name + " Series";

        /// <summary>
        /// Deferred query, so it reflects SlotViewModels each time it is enumerated.
        /// </summary>
        public IEnumerable<SlotViewModel> InputSlotsViewModels => SlotViewModels.Where(s => _inputSlots.Contains(s.Number));

        public IEnumerable<SlotViewModel> OutputSlotsViewModels => SlotViewModels.Where(s => _outputSlots.Contains(s.Number));

        /// <summary>
        /// Gets or sets the number of available canvas modules.
        /// </summary>
        /// <value>
        /// The number of available canvas.
        /// </value>
        public int AvailableCanvasCount
        {
            get => _availableCanvasCount;
            set
            {
                SetProperty(ref _availableCanvasCount, value, nameof(AvailableCanvasCount));
                // The text is derived from the count, so it is notified too, even when SetProperty
                // finds the value unchanged.
                RaisePropertyChanged(nameof(AvailableCanvasCountText));
            }
        }

        /// <summary>
        /// Gets the available canvasses as a text.
        /// </summary>
        public string AvailableCanvasCountText =>
            (AvailableCanvasCount.ToString() + " canvas" + (AvailableCanvasCount == 1 ? "" : "es"));

        protected override int SupportedProductCodeVersion => 1;

        public override string ProductCode
        {
            get => _productCode;
            set
            {
                // Only a real change proceeds, and only new configurations parse the code; if
                // loading fails, the rejected text stays in the field and the errors added during
                // loading remain.
                if (SetProperty(ref _productCode, value, nameof(ProductCode)))
                {
                    if (IsNewConfig && LoadProductCode(value))
                    {
                        // May assign ProductCode again, re-entering this setter; the nested load
                        // sees the regenerated code at the supported version, so it does not
                        // upgrade a second time.
                        UpgradeProductCodeIfRequired();

                        RemoveError(nameof(ProductCode));
                        ApplyRules();
                    }

                    RaisePropertyChanged(nameof(ProductCode));
                    RaisePropertyChanged(nameof(HasErrors));
                }
            }
        }

        /// <summary>
        /// For example, a generator total length of 20 allows 25 characters.
        /// </summary>
        public int MaxProductCodeLength => CurrentProductCodeVersion.ProductCodeTotalLength + 5;

        public override bool HasRedundantPSU
        {
            get => _hasRedundantPSU;
            set
            {
                // No equality check: every assignment regenerates the product code, including the
                // one made in OnAfterPopulateViewModels.
                _hasRedundantPSU = value;
                GenerateProductCode();
                RaisePropertyChanged(nameof(HasRedundantPSU));
            }
        }

        public override bool HasFilterAssembly
        {
            get => _hasFilterAssembly;
            set
            {
                _hasFilterAssembly = value;
                GenerateProductCode();
                RaisePropertyChanged(nameof(HasFilterAssembly));
            }
        }

        /// <summary>
        /// Card draw plus a fixed 87, plus 314 when the 700W PSU is enforced; cards drawing 40 and
        /// 60 give 187, or 501 when enforced.
        /// </summary>
        public override int RequiredPowerWatts =>
            SlotViewModels.Sum(s => s.Card.PowerUsageWatts) + 87 + (Is700WPsuEnforced ? 314 : 0);

        protected override void OnAfterPopulateViewModels()
        {
            // Narrows every slot first, so the input and output filters below work on lists
            // already limited to IVPS10SupportCard.
            SlotViewModels.ForEach(s => s.SupportedCards.RemoveAll(c => c is not IVPS10SupportCard));
            // Slots from the tenth list position onward are the ones encoded in the product code,
            // in this list order.
            ChangeableSlotViewModels = SlotViewModels.Skip(9).ToList();

            // NoCard is kept so input and output slots can still be left empty.
            InputSlotsViewModels.ForEach(s => s.SupportedCards.RemoveAll(c => c is not InputCard && c is not NoCard));

            OutputSlotsViewModels.ForEach(s => s.SupportedCards.RemoveAll(c => c is not OutputCard && c is not NoCard));

            // A non-zero second PSU reading marks the PSU as redundant; the setter then
            // regenerates the code.
            HasRedundantPSU = Configuration.SystemSettings.SensorsSettings.PSU2_mV != 0;
        }

        protected override void OnCreateRules()
        {
            InputSlotsViewModels.ForEach(s => s.AllowedCardCategories = AllowedCardCategory.Input);

            OutputSlotsViewModels.ForEach(s => s.AllowedCardCategories = AllowedCardCategory.Output);

            // Only one product is added, so First() below always picks it.
            ProductViewModels.Add(ObjectCreator.Create<C7PRO2200ProductViewModel>(new { Configuration }));
            //Create Rules
            if (IsNewConfig)
            {
                SelectedProduct = ProductViewModels.First();
                // The slot adjustments below run after the product's rules are created, changing
                // the lists CreateRules left behind.
                SelectedProduct.CreateRules(SlotViewModels);

                var slot12 = SlotViewModels.First(s => s.Number == 12);
                // Slot 12 accepts Input_HB cards as well as ordinary inputs.
                slot12.AllowedCardCategories = AllowedCardCategory.Input | AllowedCardCategory.Input_HB;

                var slot10 = SlotViewModels.First(s => s.Number == 10);
                var slot11 = SlotViewModels.First(s => s.Number == 11);
                // Moves the Audio2Input4OutputCard from slot 10's choices to slot 11's; First()
                // throws if slot 10 offers none.
                var de_embedAudioCard = slot10.SupportedCards.Where(c => c is Audio2Input4OutputCard).First();
                slot10.SupportedCards.Remove(de_embedAudioCard);
                slot11.SupportedCards.Add(de_embedAudioCard);

                // Slot 7 is pinned to a single RefLock1InputCard, selected and excluded from
                // rules.
                var slot = SlotViewModels.First(s => s.Number == 7);
                slot.ExcludedFromRules = true;
                slot.SupportedCards.Clear();
                slot.SupportedCards.Add(Configuration.ModelBuilder.Create<RefLock1InputCard>(new { Configuration, slot.Slot }));
                slot.Card = slot.SupportedCards.First();
            }
            else
            {
                // The chassis has one product, as for a new configuration: the variant's model
                // (the chassis name) never equals the product's model number.
                SelectedProduct = ProductViewModels.First();
            }
        }

        protected override void OnApplyRules()
        {
            if (_applyingRules)
            {
                return;
            }

            _applyingRules = true;

            try
            {
                base.OnApplyRules();

                if (IsNewConfig)
                {
                    // Product-specific rules apply only to new configurations; loaded ones keep
                    // their slot cards as read.
                    SelectedProduct?.ApplyRules(SlotViewModels);
                }

                // Reset to 4 at the end of every pass.
                AvailableCanvasCount = 4;
            }
            finally
            {
                _applyingRules = false;
            }
        }

        protected override void OnGenerateProductCode()
        {
            base.OnGenerateProductCode();
            // Goes through the setter, so a new configuration re-parses the generated code.
            ProductCode = CurrentProductCodeVersion.GenerateProductCode();
            // The setter notifies only when the value changes, so this guarantees a notification
            // after every regeneration.
            RaisePropertyChanged(nameof(ProductCode));
        }

        public override string GenerateMainBoardCode() => ProductMainBoardCode;

        /// <summary>
        /// Produces "EB" followed by each changeable slot's ProductIDCode in list order;
        /// single-character codes "A", "0", "3" give "EBA03".
        /// </summary>
        public override string GenerateSlotProductCodes()
        {
            var slotCodes = new StringBuilder();

            slotCodes.Append("E");
            slotCodes.Append("B");

            foreach (var slotViewModel in ChangeableSlotViewModels)
            {
                slotCodes.Append(slotViewModel.Card.ProductIDCode);
            }

            return slotCodes.ToString();
        }

        public override bool TryLoadSlotsFromProductCode(string slotCodes)
        {
            // Character i selects a card for ChangeableSlotViewModels[i]; slots set before a
            // failing character keep their new cards.
            for (var i = 0; i < slotCodes.Length; i++)
            {
                var supportedCard = ChangeableSlotViewModels[i].SupportedCards
                    .FirstOrDefault(c => c.ProductIDCode == slotCodes[i].ToString());

                if (supportedCard == null)
                {
                    // The reported slot is the position among changeable slots (i + 1), not
                    // SlotViewModel.Number.
                    AddError(
                        $"Module code [{slotCodes[i]}] not supported in slot [{i + 1}]",
                        nameof(ProductCode));

                    return false;
                }

                ChangeableSlotViewModels[i].Card = supportedCard;
            }

            return true;
        }

        /// <summary>
        /// Must equal the product's board code, or "0" when no product is selected.
        /// </summary>
        public override bool TryLoadMainBoardFromProductCode(string mainBoardCode) =>
            mainBoardCode.Equals(ProductMainBoardCode);

        /// <summary>
        /// Accepts only "E", the first character GenerateSlotProductCodes writes.
        /// </summary>
        public override bool TryLoadCPUFromProductCode(string cpuCode) => cpuCode.Equals("E");

        protected override bool OnLoadProductCode(string productCode)
        {
            base.OnLoadProductCode(productCode);

            // The generator is chosen from the code's own version before validating, so validation
            // follows that version's format.
            UpdateProductCodeVersion(productCode);

            switch (CurrentProductCodeVersion.ValidateProductCode(productCode))
            {
                case Panther.Core.Devices.ProductCode.ValidateProductCodeResult.Success:
                    switch (CurrentProductCodeVersion.LoadProductCode(productCode))
                    {
                        case Panther.Core.Devices.ProductCode.LoadProductCodeResult.Success:
                            return true;
                        case Panther.Core.Devices.ProductCode.LoadProductCodeResult.Invalid:
                            AddError(
                                "Product code is not formatted correctly",
                                nameof(ProductCode));

                            return false;
                        // Returns false without adding a message of its own.
                        case Panther.Core.Devices.ProductCode.LoadProductCodeResult.ModuleNotSupported:
                            return false;
                        case Panther.Core.Devices.ProductCode.LoadProductCodeResult.UnSupported:
                            AddError(
                                "Unsupported product code version",
                                nameof(ProductCode));
                            return false;
                        case Panther.Core.Devices.ProductCode.LoadProductCodeResult.CPUNotSupported:
                            AddError(
                                "Unsupported CPU product code",
                                nameof(ProductCode));
                            // CPU and main-board failures break out and reach the final return
                            // false.
                            break;
                        case Panther.Core.Devices.ProductCode.LoadProductCodeResult.MainBoardNotSupported:
                            AddError(
                                "Unsupported Main Board product code",
                                nameof(ProductCode));
                            break;
                    }

                    break;
                case Panther.Core.Devices.ProductCode.ValidateProductCodeResult.TooShort:
                    AddError("Product code is too short", nameof(ProductCode));
                    break;
                case Panther.Core.Devices.ProductCode.ValidateProductCodeResult.TooLong:
                    AddError("Product code is too long", nameof(ProductCode));
                    break;
                case Panther.Core.Devices.ProductCode.ValidateProductCodeResult.IncorrectProduct:
                    AddError("Incorrect product code for this product", nameof(ProductCode));
                    break;
                case Panther.Core.Devices.ProductCode.ValidateProductCodeResult.UnSupported:
                    AddError("Unsupported product code version", nameof(ProductCode));
                    break;
            }

            return false;
        }

        protected override void OnGeneratePowerUsageWatts()
        {
            base.OnGeneratePowerUsageWatts();
            RaisePropertyChanged(nameof(RequiredPowerWatts));
        }

        private void UpdateProductCodeVersion(string productCode)
        {
            // Matches the model number followed by one version character; "NONE-1xyz" yields
            // version 1, while a letter version or no match leaves version 0.
            var versionMatch = Regex.Match(productCode, $"{ProductCodeModelNumber}(?<VER>[0-9A-Z])(?<CODE>.*)$");
            var version = 0;
            if (versionMatch.Success)
            {
                int.TryParse(versionMatch.Groups["VER"].Value, out version);
            }

            // The generator is recreated only when the version differs from the current one.
            if (version == CurrentProductCodeVersion.ProductCodeVersion)
            {
                return;
            }

            CurrentProductCodeVersion = Panther.Core.Devices.ProductCode.ProductCodeGeneratorFactory.Create(
                version,
                SelectedProduct,
                this);
        }

        private void UpgradeProductCodeIfRequired()
        {
            if (CurrentProductCodeVersion.ProductCodeVersion == SupportedProductCodeVersion)
            {
                return;
            }

            // A generator at the supported version regenerates the code from the state just loaded
            // by the older generator.
            CurrentProductCodeVersion = Panther.Core.Devices.ProductCode.ProductCodeGeneratorFactory.Create(
                SupportedProductCodeVersion,
                SelectedProduct,
                this);

            ProductCode = CurrentProductCodeVersion.GenerateProductCode();

            // The dialog task is not awaited, so the setter finishes while the dialog shows.
            InteractionService.ShowContentDialogAsync(
                "Product code unsupported",
                "The product code version you have entered is not supported.\n\nWe have converted it to a supported version.",
                Dialogs.MessageDialogOptions.Affirmative,
                new Dialogs.DialogSettings { AffirmativeButtonText = "Continue" });
        }

        protected override VWPConfigurationExport OnGenerateProductCodeExport(byte[] companyLogo, byte[] configImage)
        {
            var export = base.OnGenerateProductCodeExport(companyLogo, configImage);

            //we want only the first input card we can find by type
            var inputSlots = SlotViewModels.Where(
                s => s.Card is InputCard &&
                !(s.Card is NoCard)).
                    GroupBy(o => o.Card.CardType).
                        Select(g => g.First());

            // Audio cards are excluded here and listed separately below.
            var outputSlots = SlotViewModels.Where(
                s =>
                s.Card is OutputCard &&
                !(s.Card is NoCard) &&
                !(s.Card is IAudioCard)).
                    GroupBy(o => o.Card.CardType).
                        Select(g => g.First());

            // Audio cards are listed once per type, with quantity 0.
            var audioI2Ocard = SlotViewModels.Where(
                s =>
                s.Card is IAudioCard &&
                !(s.Card is NoCard)).
                    GroupBy(o => o.Card.CardType).
                        Select(g => g.First());

            // Entries are merged by PartDescription, so card types sharing a description share one
            // quantity.
            var parts = new List<(string description, int qty)>();

            foreach (var input in inputSlots)
            {
                // Quantity is the number of slots holding this card type times one card's
                // connector count; three slots of a two-connector type give 6.
                var inputCount = SlotViewModels.Count(s => s.Card.CardType == input.Card.CardType) * input.Card.GetConnectors().Count();

                if (parts.Any(m => m.description == input.Card.PartDescription))
                {
                    var item = parts.First(m => m.description == input.Card.PartDescription);
                    parts.Remove(item);
                    // Tuples are values, so the entry is removed and re-added with the summed
                    // quantity; an existing 6 plus 4 becomes 10.
                    parts.Add((item.description, item.qty += inputCount));
                }
                else
                {
                    parts.Add((input.Card.PartDescription, inputCount));
                }
            }

            foreach (var output in outputSlots)
            {
                var outputCount = SlotViewModels.Count(s => s.Card.CardType == output.Card.CardType) * output.Card.GetConnectors().Count();

                if (parts.Any(m => m.description == output.Card.PartDescription))
                {
                    var item = parts.First(m => m.description == output.Card.PartDescription);
                    parts.Remove(item);
                    parts.Add((item.description, item.qty += outputCount));
                }
                else
                {
                    parts.Add((output.Card.PartDescription, outputCount));
                }
            }

            foreach (var i2o in audioI2Ocard)
            {
                parts.Add((i2o.Card.PartDescription, 0));
            }

            // ToDictionary throws if two entries share a description, which can happen when an
            // audio card's description matches an earlier entry.
            export.PartsList = parts.ToDictionary(x => x.description, x => x.qty);

            if (HasFilterAssembly)
            {
                // The chassis items below carry quantity 0; one 400W supply is always listed, and
                // the redundant one only with HasRedundantPSU.
                export.PartsList.Add("Chassis air filter assembly (user-replaceable)", 0);
            }

            export.PartsList.Add("400W power supply", 0);

            if (HasRedundantPSU)
            {
                export.PartsList.Add("400W redundant power supply", 0);
            }

            return export;
        }

        /// <summary>
        /// Needs SelectedProduct to be set, since its ModelNumber is read directly.
        /// </summary>
        protected override VWPConfigurationExport OnCreateConfigurationExport() =>
            new VPS10ConfigurationExport(ProductCode, SelectedProduct.ModelNumber, Configuration.Name);
    }
}
