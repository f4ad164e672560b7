/*
 * Product view models that place a fixed set of cards into slots and flag slot-rule errors. The
 * base class supplies model-number strings and empty CreateRules and ApplyRules hooks. Each
 * subclass maps slot numbers to card types. CreateRules builds each card with ObjectCreator, using
 * the slot's configuration and slot, then generates its card data from Configuration.ModelBuilder
 * and stores the card on the slot view model. Configuration must therefore be set before
 * CreateRules runs. The 2200 variant's ApplyRules sets the error flags on every slot after the
 * tenth.
 */
using Panther.Core.Configurations;
using Panther.Core.Devices;
using Panther.Core.Model;
using Panther.Core.Model.Cards;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Panther.Core.ViewModels.ConfigurationEditor
{
    public class BaseProductViewModel : BaseViewModel
    {
        private IConfiguration _configuration;

        /// <summary>
        /// Maps a 1-based slot number to the card type placed in that slot. It is null in the base
        /// class; each subclass fills it in its constructor.
        /// </summary>
        protected Dictionary<int, Type> Cards { get; set; }

        public virtual string ModelNumber
        {
            get { return ""; }
        }

        public virtual string ProductCodeModelNumber
        {
            // With the base ModelNumber of "", this yields just "-".
            get { return ModelNumber + "-"; }
        }

        public virtual string ProductMainBoardCode
        {
            get { return "0"; }
        }

        public virtual void CreateRules(ObservableCollection<SlotViewModel> slotViewModels)
        {

        }

        public virtual void ApplyRules(ObservableCollection<SlotViewModel> slotViewModels)
        {

        }

        /// <summary>
        /// This field stores the Card Factory instance to create cards.
        /// </summary>
        protected readonly CardFactory _cardFactory = new CardFactory();

        public IConfiguration Configuration
        {
            get { return _configuration; }
            set
            {
                _configuration = value;
                RaisePropertyChanged(nameof(Configuration));
            }
        }
    }

    public class C7PRO1200ProductViewModel : BaseProductViewModel
    {
        public override string ModelNumber => "C7-PRO-1200";
        public override string ProductCodeModelNumber => $"{Resources.LocalStrings.VPS7_ModelID}-";
        public override string ProductMainBoardCode => "1";

        public C7PRO1200ProductViewModel()
        {
            Cards = new Dictionary<int, Type>
            {
                { 1, typeof(ObHDMI4K2OutputCard) },
                { 4, typeof(ObHDMI4K2InputCard) },
                { 5, typeof(ObHDMI4K2InputCard) },
                { 6, typeof(ObHDMI4K2InputCard) }
            };
        }

        public override void CreateRules(ObservableCollection<SlotViewModel> slotViewModels)
        {
            base.CreateRules(slotViewModels);

            foreach (var cardItem in Cards)
            {
                // Keys are 1-based, so slot 1 is index 0. The collection needs at least as many
                // entries as the highest key, which is 6 here.
                var slot = slotViewModels[cardItem.Key - 1];
                // The anonymous object's member names, configuration and slot, supply the card's
                // constructor values. The result is converted with as Card.
                var card = Providers.ObjectCreator.Create(cardItem.Value,
                    new { configuration = slot.Slot.Configuration, slot = slot.Slot }) as Card;
                // Card data is built after the card exists, because the factory receives the card
                // itself.
                card.Slot.Carddata = _cardFactory.CreateCardData(Configuration.ModelBuilder, card);
                slotViewModels[cardItem.Key - 1].Card = card;
            }
        }

        /// <summary>
        /// This product applies no slot rules, and the base hook is not called.
        /// </summary>
        public override void ApplyRules(ObservableCollection<SlotViewModel> slotViewModels)
        {
        }
    }

    public class C7PRO2200ProductViewModel : BaseProductViewModel
    {
        public override string ModelNumber => "C7-PRO-2200";
        public override string ProductCodeModelNumber => $"{Resources.LocalStrings.VPS10_ModelID}-";
        public override string ProductMainBoardCode => "1";

        public C7PRO2200ProductViewModel()
        {
            // Slots 1 and 2 take outputs and slots 3 to 6 take inputs; all other slots are left
            // unchanged by CreateRules.
            Cards = new Dictionary<int, Type>
            {
                { 1, typeof(ObHDMI4K2OutputCard) },
                { 2, typeof(ObHDMI4K2OutputCard) },
                { 3, typeof(ObHDMI4K2InputCard) },
                { 4, typeof(ObHDMI4K2InputCard) },
                { 5, typeof(ObHDMI4K2InputCard) },
                { 6, typeof(ObHDMI4K2InputCard) }
            };
        }

        public override void CreateRules(ObservableCollection<SlotViewModel> slotViewModels)
        {
            base.CreateRules(slotViewModels);

            foreach (var cardItem in Cards)
            {
                var slot = slotViewModels[cardItem.Key - 1];
                var card = Providers.ObjectCreator.Create(cardItem.Value, new { configuration = slot.Slot.Configuration, slot = slot.Slot }) as Card;
                card.Slot.Carddata = _cardFactory.CreateCardData(Configuration.ModelBuilder, card);
                slotViewModels[cardItem.Key - 1].Card = card;
            }
        }

        public override void ApplyRules(ObservableCollection<SlotViewModel> slotViewModels)
        {
            // The count is taken once here. The query is deferred, but it is enumerated only by
            // Count.
            var num3Gslots = slotViewModels.Where(s => s.Card is Audio2Input4OutputCard);
            int num3Gcards = num3Gslots.Count();
            // Input or empty slots after 10 report a duplicate module when more than one audio card is fitted
            var numOfCardsAfterTen = slotViewModels.Skip(10).Where(s => s.Card is IInputCard || s.Card is NoCard).ToList();
            foreach (var spacerCardInsertedForRule in numOfCardsAfterTen)
            {
                // The flag is both set and cleared on every call, so removing the second audio
                // card clears it again.
                spacerCardInsertedForRule.HasDuplicateModuleError = (num3Gcards > 1);
            }

            // Cards after 10, can't add more than 4 inputs.
            var inputsCardsSlots = slotViewModels.Skip(10)
                .Where(s => s.Card is InputCard && (s.Card.AllowedCardCategory == AllowedCardCategory.Input))
                .Sum(s => (s.Card as InputCard).InputConnectors.Count);
            // The total counts connectors on input-category InputCards in slot 11 onward. If the
            // total is above 4, every slot from 11 onward is flagged, whatever card it holds.
            // Example: three such cards with 2 connectors each give 6, so every one of those slots
            // is flagged.
            foreach (var card in slotViewModels.Skip(10))
            {
                card.HasLegacyModuleError = inputsCardsSlots > 4;
            }
        }
    }
}
