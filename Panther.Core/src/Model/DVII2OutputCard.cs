/*
 * Models a two-output card. The constructor stamps the card type, Create binds the card to a
 * configuration and slot and adds two DVIIOutputConnector instances through the configuration's
 * model builder, and IsSupportedResolution caps output timings.
 */
using Panther.Core.Devices;

namespace Panther.Core.Model
{
    [CardType(CardTypeID)]
    public class DVII2OutputCard : OutputCard, IVWP1S20SupportCard, IVWP1S6SupportCard, IVWP1S4SupportCard, IMWPSupportCard
    {
        public const string CardTypeID = "DVI_I 2-OUT";

        public DVII2OutputCard()
        {
            SetValue(CardTypeID, nameof(CardType));
        }

        public void Create(DeviceConfiguration configuration, Slot slot)
        {
            Configuration = configuration;
            Slot = slot;
            // Configuration must be assigned first because the model builder is read from it.
            OutputConnectors.Add((OutputConnector)Configuration.ModelBuilder.Create<DVIIOutputConnector>(new { configuration = Configuration }));
            OutputConnectors.Add((OutputConnector)Configuration.ModelBuilder.Create<DVIIOutputConnector>(new { configuration = Configuration }));
        }

        public override bool IsSupportedResolution(Resolution r, OutputConnector output)
        {
            // All three limits must hold: 1920x1080 at 148.5 MHz passes, while 2560x1440 fails on
            // width alone; the output argument is not consulted.
            return r.HActive <= 1920 && r.VActive <= 2016 && r.PixelClock <= 162000000;
        }
    }
}
