/*
 * Models an output card tagged with its card type string that reports product code D and zero
 * power draw, and whose Create adds no output connectors.
 */
using Panther.Core.Devices;

namespace Panther.Core.Model
{
    [CardType(CardTypeID)]
    public class Bonding0OutputCard : OutputCard, IVWP2S17SupportCard
    {
        public const string CardTypeID = "BONDING 0-OUT";

        public override string ProductIDCode { get { return "D"; } }
        public override int PowerUsageWatts { get { return 0; } }

        public Bonding0OutputCard()
        {
            SetValue(CardTypeID, nameof(CardType));
        }

        /// <summary>
        /// Create only stores the configuration and slot, so this card contributes no connectors of
        /// its own.
        /// </summary>
        public void Create(DeviceConfiguration configuration, Slot slot)
        {
            Configuration = configuration;
            Slot = slot;
        }
    }
}
