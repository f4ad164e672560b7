/*
 * Models a card with both input and output connectors. The constructor records its card-type ID
 * and allowed card category as defaults. Create later fills it with two inputs, analog audio and
 * S/PDIF, and three S/PDIF outputs numbered 1 to 3, all built by the configuration's model
 * builder. GetConnectors lists the inputs and then the outputs. OnClosed empties and drops the
 * input collection before the base class closes.
 */
using System.Collections.Generic;
using Panther.Core.Devices;
using Panther.Core.Model.Markers;

namespace Panther.Core.Model
{
    /// <summary>
    /// analog audio with 3 audio outs
    /// </summary>
    [CardType(CardTypeID)]
    public class Audio2Input3OutputCard : OutputCard, IInputCard, IAudioCard
    {
        public const string CardTypeID = "AUDIO 2-IN 3-OUT";

        public override string ProductIDCode => "9";
        public override string PartDescription => "S/PDIF with analog audio I/O";

        public Audio2Input3OutputCard()
        {
            SetValue(CardTypeID, "CardType", Operation.DefaultValue, true, true);
            SetValue(AllowedCardCategory.Input, "AllowedCardCategory", Operation.DefaultValue, true, true);

            InputConnectors = new InputConnectorCollection(this);
        }

        public void Create(DeviceConfiguration configuration, Slot slot)
        {
            // Configuration is assigned first because every connector below is built through
            // Configuration.ModelBuilder and is handed that same configuration.
            Configuration = configuration;
            Slot = slot;

            InputConnectors.Add((InputConnector)Configuration.ModelBuilder.Create<AnalogAudioInputConnector>(new { Configuration }));
            InputConnectors.Add((InputConnector)Configuration.ModelBuilder.Create<SPDIFInputConnector>(new { Configuration }));

            OutputConnectors.Add((OutputConnector)Configuration.ModelBuilder.Create<SPDIFOutputConnector>(new { Configuration, number = 1 }));
            OutputConnectors.Add((OutputConnector)Configuration.ModelBuilder.Create<SPDIFOutputConnector>(new { Configuration, number = 2 }));
            OutputConnectors.Add((OutputConnector)Configuration.ModelBuilder.Create<SPDIFOutputConnector>(new { Configuration, number = 3 }));
        }

        protected override void OnClosed()
        {
            // The input collection belongs to this card, so it is cleared and released here before
            // the base close runs.
            InputConnectors.Clear();
            InputConnectors = null;

            base.OnClosed();
        }

        public override IEnumerable<Connector> GetConnectors()
        {
            // This is a deferred iterator, so both collections are read only when the caller
            // enumerates, not when the method is called. Inputs always come before outputs, and
            // enumerating after OnClosed would reach the null input collection.
            foreach (var connector in InputConnectors) { yield return connector; }
            foreach (var connector in OutputConnectors) { yield return connector; }
        }

        public InputConnectorCollection InputConnectors { get; private set; }
    }
}
