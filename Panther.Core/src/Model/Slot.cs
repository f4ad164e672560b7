using System.Text.RegularExpressions;
using Panther.Core.Devices;
using Panther.Core.Model.Cards;

namespace Panther.Core.Model
{
    /// <summary>
    /// A slot of the unit's backplane ("Slot{n}") and the card fitted in it; an empty slot holds
    /// a NoCard.
    /// </summary>
    public class Slot : DeviceModel
    {
        public static readonly string NameFormat = "Slot{0}";

        /// <summary>
        /// The slot of cards that sit in none.
        /// </summary>
        public static readonly Slot NullSlot = new Slot();

        private Card _card;
        private Carddata _carddata;

        /// <summary>
        /// Called by ObjectCreator right after construction (parameters matched by name).
        /// </summary>
        public void Create(DeviceConfiguration configuration, int number, Card card)
        {
            Configuration = configuration;
            Number = number;
            card.Configuration ??= configuration;
            Card = card;
        }

        [DoNotResetProperty]
        public int Number
        {
            get => GetValue<int>(nameof(Number));
            set { if (SetValueNoTrackUndo(value, nameof(Number))) RaisePropertyChanged(nameof(FullName)); }
        }

        public override string FullName
        {
            get => string.Format(NameFormat, Number);
            set
            {
                var match = Regex.Match(value ?? string.Empty, @"(?<NUMBER>\d+)");
                if (match.Success)
                {
                    Number = int.Parse(match.Groups["NUMBER"].Value);
                }
            }
        }

        /// <summary>
        /// Fitting a card puts it in this slot and gives the slot the card data the unit reports
        /// for that kind of card.
        /// </summary>
        public Card Card
        {
            get => _card;
            set
            {
                if (!Set(ref _card, value) || value is null)
                {
                    return;
                }

                value.Slot = this;
                if (Configuration != null)
                {
                    Carddata = new CardFactory().CreateCardData(Configuration.ModelBuilder, value);
                }
            }
        }

        /// <summary>
        /// Health and status data of the fitted card ("Slot{n}.Carddata").
        /// </summary>
        public Carddata Carddata
        {
            get => _carddata;
            set => Set(ref _carddata, value);
        }
    }
}
