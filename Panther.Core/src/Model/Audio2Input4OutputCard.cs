/*
 * Models a card with both input and output connectors. The constructor records its card-type ID
 * and allowed card category as defaults. Create adds an analog audio input and an S/PDIF input,
 * then four S/PDIF outputs numbered 1 to 4, each built by the configuration's model builder.
 * GetConnectors yields the inputs and then the outputs, and OnClosed clears and nulls the input
 * collection before handing over to the base close.
 */
using System.Collections.Generic;
using Panther.Core.Devices;
using Panther.Core.Model.Markers;

namespace Panther.Core.Model
{

    /// <summary>
    /// analog audio with 4 audio outs
    /// </summary>
    [CardType(CardTypeID)]
    public class Audio2Input4OutputCard : OutputCard, IInputCard, IVPS10SupportCard
    {
        public const string CardTypeID = "AUDIO 2-IN 4-OUT";

        public override string ProductIDCode => "9";
        public override string PartDescription => "S/PDIF with analog audio I/O";

        public Audio2Input4OutputCard()
        {
            SetValue(CardTypeID, "CardType", Operation.DefaultValue, true, true);
            SetValue(AllowedCardCategory.Input, "AllowedCardCategory", Operation.DefaultValue, true, true);

            InputConnectors = new InputConnectorCollection(this);
        }

        public void Create(DeviceConfiguration configuration, Slot slot)
        {
            // Configuration must be set before the ModelBuilder calls below, since they read it
            // and pass it into each connector.
            Configuration = configuration;
            Slot = slot;

            InputConnectors.Add((InputConnector)Configuration.ModelBuilder.Create<AnalogAudioInputConnector>(new { Configuration }));
            InputConnectors.Add((InputConnector)Configuration.ModelBuilder.Create<SPDIFInputConnector>(new { Configuration }));

            // The number passed to each output is its position on the card, 1 to 4, in the same
            // order the outputs are added.
            OutputConnectors.Add((OutputConnector)Configuration.ModelBuilder.Create<SPDIFOutputConnector>(new { Configuration, number = 1 }));
            OutputConnectors.Add((OutputConnector)Configuration.ModelBuilder.Create<SPDIFOutputConnector>(new { Configuration, number = 2 }));
            OutputConnectors.Add((OutputConnector)Configuration.ModelBuilder.Create<SPDIFOutputConnector>(new { Configuration, number = 3 }));
            OutputConnectors.Add((OutputConnector)Configuration.ModelBuilder.Create<SPDIFOutputConnector>(new { Configuration, number = 4 }));
        }

        protected override void OnClosed()
        {
            // The card owns its input collection, so it is emptied and released before
            // base.OnClosed.
            InputConnectors.Clear();
            InputConnectors = null;

            base.OnClosed();
        }

        public override IEnumerable<Connector> GetConnectors()
        {
            // Deferred enumeration reads the collections when the caller iterates, inputs first.
            // It is meaningful only after Create and before OnClosed has nulled InputConnectors.
            foreach (var connector in InputConnectors) { yield return connector; }
            foreach (var connector in OutputConnectors) { yield return connector; }
        }

        public InputConnectorCollection InputConnectors { get; private set; }
    }
}
