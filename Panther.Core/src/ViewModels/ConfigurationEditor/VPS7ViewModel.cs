/*
 * Configures one chassis model in the rule-based configuration editor. Slot 1 takes output cards,
 * slots 4 to 6 take input cards, and one product variant is offered. After the base builds the
 * slot view models, OnAfterPopulateViewModels narrows each slot's card choices. OnCreateRules then
 * sets slot categories, adds the product and, for a new configuration, pins slot 7 to a single
 * card. The ProductCode property links the code text to the slots: for a new configuration, a
 * changed code is validated, loaded through a version-specific generator, converted to version 1
 * if it uses another version, and the rules are reapplied. The class also works out the power
 * figure and the exported parts list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using Panther.Core;
using Panther.Core.Configurations;
using Panther.Core.Devices;
using Panther.Core.Extensions;
using Panther.Core.Model;
using Panther.Core.Model.ProductCode;
using Panther.Core.Providers;
using Panther.Core.ViewModels;
using Panther.Core.MVVM;
using Panther.Core.ViewModels.Dialogs;
using Panther.Core.Devices.ProductCode;
namespace Panther.Core.ViewModels.ConfigurationEditor
{
    public class VPS7ViewModel:RuledBasedConfigurationViewModel
    {
        public ObservableCollection<BaseProductViewModel> ProductViewModels { get; } = new ObservableCollection<BaseProductViewModel>();

        public VPS7ViewModel()
        {
            // Slot numbers by role. A slot outside both arrays, such as 7, keeps every card that
            // passes the model filter and gets no category.
            _outputSlots = new int[] { 1 };
            _inputSlots = new int[] { 4, 5, 6 };
        }

        /// <summary>
        /// Feeds the pattern in UpdateProductCodeVersion. It falls back to a fixed prefix while no
        /// product is selected.
        /// </summary>
        protected override string ProductCodeModelNumber => SelectedProduct?.ProductCodeModelNumber ?? "NONE-";
        protected override string ProductMainBoardCode => SelectedProduct?.ProductMainBoardCode ?? "0";
        public override string Name => base.Name + " Series";

        public IEnumerable<SlotViewModel> InputSlotsViewModels => SlotViewModels.Where(s => _inputSlots.Contains(s.Number));
        public IEnumerable<SlotViewModel> OutputSlotsViewModels => SlotViewModels.Where(s => _outputSlots.Contains(s.Number));

        protected int[] _outputSlots;
        protected int[] _inputSlots;

        int _availableCanvasCount;
        public int AvailableCanvasCount
        {
            get => _availableCanvasCount;
            set
            {
                SetProperty(ref _availableCanvasCount, value);
                // AvailableCanvasCountText is derived from this value, so it is raised along with
                // it.
                RaisePropertyChanged("AvailableCanvasCountText");
            }
        }

        /// <summary>
        /// Example: 1 gives "1 canvas" and 4 gives "4 canvases".
        /// </summary>
        public string AvailableCanvasCountText => AvailableCanvasCount + " canvas" + (AvailableCanvasCount == 1 ? "" : "es");

        protected override int SupportedProductCodeVersion => 1;

        string _productCode;
        public override string ProductCode
        {
            get => _productCode;
            set
            {
                // Nothing happens when the value is unchanged. For a new configuration, a code
                // that loads is upgraded if needed, has its error cleared and triggers ApplyRules;
                // a code that fails keeps the errors that OnLoadProductCode added. For an existing
                // configuration, only the text is stored.
                if (SetProperty(ref _productCode, value))
                {
                    if (IsNewConfig)
                    {
                        var result = LoadProductCode(value);
                        if (result)
                        {
                            UpgradeProductCodeIfRequired();
                            RemoveError(nameof(ProductCode));
                            ApplyRules();
                        }
                    }

                    RaisePropertyChanged(nameof(ProductCode));
                    RaisePropertyChanged(nameof(HasErrors));
                }
            }
        }

        /// <summary>
        /// Depends on the current generator, so it changes whenever UpdateProductCodeVersion or an
        /// upgrade swaps generators.
        /// </summary>
        public int MaxProductCodeLength => CurrentProductCodeVersion.ProductCodeTotalLength + 5;

        public override bool HasRedundantPSU => false;

        public override bool HasFilterAssembly => true;

        /// <summary>
        /// Card draw plus 87, with 314 more when the 700 W supply is enforced. Example: cards
        /// drawing 200 W give 287, or 601 when enforced.
        /// </summary>
        public override int RequiredPowerWatts => SlotViewModels.Sum(s=>s.Card.PowerUsageWatts) + 87 + (Is700WPsuEnforced ? 314 : 0);


        bool _applyingRules;
        protected override void OnApplyRules()
        {
            // A call made while a pass is already running returns at once, so nested calls do not
            // start a second pass. The finally block clears the flag even if the pass throws.
            if (_applyingRules)
                return;

            _applyingRules = true;

            try
            {
                base.OnApplyRules();

                if (IsNewConfig)
                {
                    // Product rules run only for new configurations, and only after the base
                    // rules.
                    SelectedProduct?.ApplyRules(SlotViewModels);
                }

                // The count is set to 4 after every pass, whatever the slots hold.
                AvailableCanvasCount = 4;
            }
            finally { _applyingRules = false; }
        }

        protected override void OnAfterPopulateViewModels()
        {
            // The filters run in order. First, every slot keeps only cards that implement
            // IVPS7SupportCard. Then input slots drop anything except input cards or NoCard, and
            // the output slot drops anything except output cards or NoCard.
            SlotViewModels.ForEach(s =>
            {
                s.SupportedCards.RemoveAll(c => !(c is IVPS7SupportCard));
            });

            InputSlotsViewModels.ForEach(s =>
            {
                s.SupportedCards.RemoveAll(c => !(c is InputCard) && !(c is NoCard));
            });

            OutputSlotsViewModels.ForEach(s =>
            {
                s.SupportedCards.RemoveAll(c => !(c is OutputCard) && !(c is NoCard));
            });
        }

        protected override void OnCreateRules()
        {
            InputSlotsViewModels.ForEach(s =>
            {
                s.AllowedCardCategories = AllowedCardCategory.Input;
            });

            OutputSlotsViewModels.ForEach(s =>
            {
                s.AllowedCardCategories = AllowedCardCategory.Output;
            });

            // Only this one product is added, so ProductViewModels.First() below finds it in both
            // branches.
            ProductViewModels.Add(ObjectCreator.Create<C7PRO1200ProductViewModel>(new { Configuration }));
            

            if (IsNewConfig)
            {
                SelectedProduct = ProductViewModels.First();
                SelectedProduct.CreateRules(SlotViewModels);

                // A slot numbered 7 must exist, or First throws. That slot is taken out of the
                // rule engine, limited to a single RefLock1InputCard, and that card is installed
                // at once.
                var s7 = SlotViewModels.First(s=>s.Number ==7);
                s7.ExcludedFromRules = true;
                s7.SupportedCards.Clear();

                s7.SupportedCards.Add(Configuration.ModelBuilder.Create<RefLock1InputCard>(new { Configuration, s7.Slot }));
                s7.Card = s7.SupportedCards.First();
            }
            else
            {
                // The chassis has one product, as for a new configuration: the variant's model
                // (the chassis name) never equals the product's model number.
                SelectedProduct = ProductViewModels.First();
            }
        }



        protected override void OnGenerateProductCode()
        {
            base.OnGenerateProductCode();
            // Assigning ProductCode goes through its setter, so for a new configuration the
            // generated code is loaded back and the rules are reapplied. If this runs during a
            // rules pass, the guard in OnApplyRules ends the nested pass at once.
            ProductCode = CurrentProductCodeVersion.GenerateProductCode();
            RaisePropertyChanged("ProductCode");
        }
        public override string GenerateMainBoardCode() => ProductMainBoardCode;

        /// <summary>
        /// The slot section is always the two letters E then B; slot contents are not encoded in
        /// it.
        /// </summary>
        public override string GenerateSlotProductCodes()
        {
            StringBuilder builder = new StringBuilder();

            builder.Append("E");
            builder.Append("B");

            return builder.ToString();
        }

        /// <summary>
        /// Accepts any slot section without reading it, so loading a code never changes slot cards
        /// through this method.
        /// </summary>
        public override bool TryLoadSlotsFromProductCode(string slotCodes)
        {
            return true;
        }

        /// <summary>
        /// A main-board section loads only if it equals the selected product's code, or "0" when no
        /// product is selected.
        /// </summary>
        public override bool TryLoadMainBoardFromProductCode(string mainBoardCode) => mainBoardCode.Equals(ProductMainBoardCode);


        /// <summary>
        /// Only the CPU code "E" is accepted.
        /// </summary>
        public override bool TryLoadCPUFromProductCode(string cpuCode) => cpuCode.Equals("E");

        /// <summary>
        /// Returns true only when the code both validates and loads under the generator picked for
        /// its version. ModuleNotSupported fails without adding an error. The CPU and main-board
        /// cases add their error and then leave through the final return false. Any result without
        /// a case falls through to return false without adding an error.
        /// </summary>
        protected override bool OnLoadProductCode(string productCode)
        {
            base.OnLoadProductCode(productCode);
            // Must run before validation so that the generator matches the code's version
            // character.
            UpdateProductCodeVersion(productCode);

            switch (CurrentProductCodeVersion.ValidateProductCode(productCode))
            {
                case ValidateProductCodeResult.Success:
                    {
                        switch (CurrentProductCodeVersion.LoadProductCode(productCode))
                        {
                            case LoadProductCodeResult.Success:return true;
                            case LoadProductCodeResult.Invalid:
                                {
                                    AddError("Product code is not formatted correctly", nameof(ProductCode));
                                    return false;
                                }
                            case LoadProductCodeResult.ModuleNotSupported: return false;
                            case LoadProductCodeResult.UnSupported:
                                {
                                    AddError("Unsupported product code version", nameof(ProductCode));
                                    return false;
                                }
                            case LoadProductCodeResult.CPUNotSupported: AddError("Unsupported CPU product code", nameof(ProductCode)); break;
                            case LoadProductCodeResult.MainBoardNotSupported: AddError("Unsupported Main Board product code", nameof(ProductCode)); break;

                        }
                    }
                    break;
                case ValidateProductCodeResult.TooShort:
                    {
                        AddError("Product code is too short", nameof(ProductCode));
                    }
                    break;
                case ValidateProductCodeResult.TooLong:
                    {
                        AddError("Product code is too long", nameof(ProductCode));
                    }
                    break;
                case ValidateProductCodeResult.IncorrectProduct:
                    {
                        AddError("Incorrect product code for this product", nameof(ProductCode));
                    }
                    break;
                case ValidateProductCodeResult.UnSupported:
                    {
                        AddError("Unsupported product code version", nameof(ProductCode));
                    }
                    break;
            }
            return false;
        }

        protected override void OnGeneratePowerUsageWatts()
        {
            base.OnGeneratePowerUsageWatts();
            // RequiredPowerWatts is computed on read, so it is raised after the base recalculates
            // power.
            RaisePropertyChanged("RequiredPowerWatts");
        }

        void UpdateProductCodeVersion(string productCode)
        {
            // Example: with model number M and code M1ABC, VER is "1" and the version is 1. A
            // letter in VER fails to parse and, like a failed match, leaves the version at 0. The
            // generator is replaced only when this version differs from the current one.
            System.Text.RegularExpressions.Match match = System.Text.RegularExpressions.Regex.Match(productCode, ProductCodeModelNumber + @"(?<VER>[0-9A-Z])(?<CODE>.*)$");

            int version = 0;
            if (match.Success)
            {
                int.TryParse(match.Groups["VER"].Value, out version);
            }

            if (version == CurrentProductCodeVersion.ProductCodeVersion)
                return;

            CurrentProductCodeVersion = ProductCodeGeneratorFactory.Create(version, SelectedProduct, this);
        }

        void UpgradeProductCodeIfRequired()
        {
            // Runs after a successful load. A code in any version other than 1 gets a version-1
            // generator and is regenerated. The assignment to ProductCode then loads it again, and
            // because the version now matches, no second upgrade happens.
            if (CurrentProductCodeVersion.ProductCodeVersion != SupportedProductCodeVersion)
            {

                CurrentProductCodeVersion = ProductCodeGeneratorFactory.Create(SupportedProductCodeVersion,SelectedProduct, this);
                ProductCode = CurrentProductCodeVersion.GenerateProductCode();

                InteractionService.ShowContentDialogAsync("Product code unsupported", "The product code version you have entered is not supported.\n\nWe have converted it to a supported version.", MessageDialogOptions.Affirmative, new DialogSettings { AffirmativeButtonText = "Continue" });
            }

        }

        protected override VWPConfigurationExport OnGenerateProductCodeExport(byte[] companyLogo, byte[] configImage)
        {
            var export = base.OnGenerateProductCodeExport(companyLogo, configImage);
            // Keeps one representative slot per card type in each group. Audio cards are kept out
            // of the output group and listed separately.
            var inputCardGroups = SlotViewModels.Where(s=>s.Card is InputCard && !(s.Card is NoCard)).GroupBy(o => o.Card.CardType).Select(g=>g.First());
            var outputCardGroups = SlotViewModels.Where(s => s.Card is OutputCard && !(s.Card is NoCard) && !(s.Card is IAudioCard)).GroupBy(o => o.Card.CardType).Select(g => g.First());
            var audioCardGroups = SlotViewModels.Where(s => s.Card is IAudioCard && !(s.Card is NoCard)).GroupBy(o => o.Card.CardType).Select(g => g.First());

            List<(string Name, int Amount)> icons = new List<(string Name, int Amount)>();

            foreach (var input in inputCardGroups)
            {
                // The amount is the number of slots holding this card type times that card's
                // connector count; for example, three slots with a 2-connector type give 6. Types
                // that share a PartDescription are merged into one entry by adding their amounts.
                int amountOfCards = SlotViewModels.Count(s => s.Card.CardType == input.Card.CardType) * input.Card.GetConnectors().Count();
                if (icons.Any(m => m.Name == input.Card.PartDescription))
                {
                    var nm = icons.First(m => m.Name == input.Card.PartDescription);
                    icons.Remove(nm);
                    icons.Add((nm.Name, nm.Amount + amountOfCards));
                }
                else
                {
                    icons.Add((input.Card.PartDescription, amountOfCards));
                }
            }

            foreach (var output in outputCardGroups)
            {
                int amountOfCards = SlotViewModels.Count(s => s.Card.CardType == output.Card.CardType) * output.Card.GetConnectors().Count();
                if (icons.Any(m => m.Name == output.Card.PartDescription))
                {
                    var nm = icons.First(m => m.Name == output.Card.PartDescription);
                    icons.Remove(nm);
                    icons.Add((nm.Name, nm.Amount + amountOfCards));
                }
                else
                {
                    icons.Add((output.Card.PartDescription, amountOfCards));
                }
            }

            foreach(var audioCards in audioCardGroups)
            {
                // Audio cards are listed with an amount of 0.
                icons.Add((audioCards.Card.PartDescription, 0));
            }

            export.PartsList = icons.ToDictionary(x => x.Name, x => x.Amount);

            if (HasFilterAssembly)
            {
                // Always added, because HasFilterAssembly is true here; its amount is 0.
                export.PartsList.Add("Chassis air filter assembly (user-replaceable)", 0);
            }
            return export;
        }

        protected override VWPConfigurationExport OnCreateConfigurationExport()
        {
            // Reads SelectedProduct.ModelNumber, so a product must be selected.
            return new VPS7ConfigurationExport(ProductCode, SelectedProduct.ModelNumber, Configuration.Name);
        }
    }
}
