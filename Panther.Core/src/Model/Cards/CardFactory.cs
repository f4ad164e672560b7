using System.Reflection;
using Panther.Core.Devices;

namespace Panther.Core.Model.Cards
{
    public class CardFactory
    {
        /// <summary>
        /// Card type id to card class, from the [CardType] of every card class. HDMI2K4Input and
        /// HDMI2K4InputCard share an id: the class named *Card is the one taken.
        /// </summary>
        private static readonly Dictionary<string, Type> _cardTypes = typeof(Card).Assembly.GetTypes()
            .Where(t => !t.IsAbstract && typeof(Card).IsAssignableFrom(t))
            .Select(t => (Type: t, Attribute: t.GetCustomAttribute<CardTypeAttribute>(false)))
            .Where(c => c.Attribute != null)
            .GroupBy(c => c.Attribute.CardTypeID)
            .ToDictionary(g => g.Key, g => g.OrderByDescending(c => c.Type.Name.EndsWith("Card")).First().Type);

        /// <summary>
        /// Builds the card class registered under the type id the unit reports, through the model
        /// builder with initObject. An unknown id returns null rather than throwing, so callers must
        /// check the result.
        /// </summary>
        public Card Create(IModelBuilder modelBuilder, string id, object initObject = null)
        {
            return id != null && _cardTypes.TryGetValue(id, out var type)
                ? (Card)modelBuilder.Create(type, initObject)
                : null;
        }

        /// <summary>
        /// The data the unit reports for the card's slot: memory status for the VP output cards,
        /// temperatures for the VWP2 cards, the common health data for the others.
        /// </summary>
        public Carddata CreateCardData(IModelBuilder modelBuilder, Card card)
        {
            var initObject = new { card.Configuration, card.Slot };
            return card switch
            {
                IVWP2S17SupportCard and OutputCard => modelBuilder.Create<VWP2OutputCardData>(initObject),
                IVWP2S17SupportCard => modelBuilder.Create<VWP2InputCardData>(initObject),
                OutputCard and (IVPS10SupportCard or IVPS7SupportCard) => modelBuilder.Create<VPOutputCardData>(initObject),
                _ => modelBuilder.Create<Carddata>(initObject),
            };
        }
    }
}
