/*
 * Models a two-input card. The constructor stamps the card type, product code and part text, and
 * Create binds it to a configuration and slot. Create then adds two DVIUInputConnector instances
 * built through the configuration's model builder.
 */
using Panther.Core.Devices;

namespace Panther.Core.Model
{
    [CardType(CardTypeID)]
    public class DVIU2InputCard : InputCard, IVWP1S20SupportCard, IVWP1S6SupportCard, IVWP1S4SupportCard, IMWPSupportCard, IVWP2S17SupportCard
    {
        public const string CardTypeID = "DVI_U 2-IN";

        public override string ProductIDCode { get { return "6"; } }
        public override string PartDescription { get { return "1080p DVI, HDMI, or analog inputs"; } }

        public DVIU2InputCard()
        {
            SetValue(CardTypeID, nameof(CardType));
        }

        public void Create(DeviceConfiguration configuration, Slot slot)
        {
            Configuration = configuration;
            Slot = slot;
            // Configuration is set just above because ModelBuilder is read from it; the anonymous
            // object hands that configuration to each new connector.
            InputConnectors.Add((InputConnector)Configuration.ModelBuilder.Create<DVIUInputConnector>(new { configuration = Configuration }));
            InputConnectors.Add((InputConnector)Configuration.ModelBuilder.Create<DVIUInputConnector>(new { configuration = Configuration }));
        }

        public override bool IsSupportedResolution(Resolution r)
        {
            // Only the pixel clock is checked for inputs: a 2560x1600 timing at 160 MHz passes,
            // while one at 170 MHz fails.
            return r.PixelClock <= 162000000;
        }
    }
}
