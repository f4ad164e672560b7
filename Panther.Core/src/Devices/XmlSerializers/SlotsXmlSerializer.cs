using System.Xml.Linq;
using Panther.Core.Model;
using Panther.Core.Model.Cards;

namespace Panther.Core.Devices.XmlSerializers
{
    /// <summary>
    /// Each slot with its card as a child; the card holds one element per connector, named after
    /// the connector's class, in the card's connector order.
    /// </summary>
    public class SlotsXmlSerializer : XmlSerializerBase
    {
        public string SlotsNodeName = "Slots";
        public string SlotNodeName = "Slot";
        public string CardNodeName = "Card";

        private readonly CardFactory _cardFactory = new();

        public override int SerialiseOrder => 800;
        /// <summary>
        /// After the resources and before the labels, windows and layouts, which refer to the
        /// connectors.
        /// </summary>
        public override int DeserialiseOrder => 800;

        protected override async Task OnSerialiseAsync(XElement xParent)
        {
            var xSlots = xParent.CreateAndAddWithPrefix(SlotsNodeName);
            foreach (var slot in this.Configuration.Slots)
            {
                var xSlot = xSlots.CreateAndAdd(SlotNodeName);
                slot.Serialise(xSlot, this.SerializerManager);
                slot.Card.Serialise(xSlot.CreateAndAddWithPrefix(CardNodeName), this.SerializerManager);
            }
        }

        protected override async Task OnDeserialiseAsync(XElement xParent)
        {
            this.Configuration.Slots.Clear();

            var modelBuilder = this.Configuration.ModelBuilder;
            foreach (var xSlot in xParent.ElementWithPrefix(SlotsNodeName).Elements(SlotNodeName))
            {
                var slot = modelBuilder.Create<Slot>(new { configuration = this.Configuration, number = 0, card = new NoCard() });
                slot.Deserialise(xSlot, this.SerializerManager, this.Configuration);

                // A card type this program does not know leaves the slot empty.
                var xCard = xSlot.ElementWithPrefix(CardNodeName);
                var card = _cardFactory.Create(modelBuilder, xCard.Attribute(nameof(Card.CardType))?.Value, new { this.Configuration, Slot = slot });
                if (card != null)
                {
                    card.Deserialise(xCard, this.SerializerManager, this.Configuration);
                    DeserialiseConnectors(card, xCard);
                    slot.Card = card;
                }

                this.Configuration.Slots.Add(slot);
            }
        }

        private void DeserialiseConnectors(Card card, XElement xCard)
        {
            var connectors = card.GetConnectors().ToList();
            var connectorNodeNames = connectors.Select(c => c.GetType().Name).ToHashSet();
            var xConnectors = xCard.Elements().Where(x => connectorNodeNames.Contains(x.Name.LocalName));

            foreach (var (connector, xConnector) in connectors.Zip(xConnectors))
            {
                connector.Deserialise(xConnector, this.SerializerManager, this.Configuration);
            }
        }
    }
}
