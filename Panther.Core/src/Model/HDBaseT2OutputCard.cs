/*
 * Models a two-output card. The constructor stamps the card type, and Create binds it to a
 * configuration and slot and adds two HDBaseTOutputConnector instances via the configuration's
 * model builder.
 */
using Panther.Core.Devices;

namespace Panther.Core.Model
{
    [CardType(CardTypeID)]
    public class HDBaseT2OutputCard : OutputCard, IVWP1S20SupportCard, IVWP1S6SupportCard, IVWP1S4SupportCard, IMWPSupportCard
    {
        public const string CardTypeID = "HDBASET 2-OUT";

        public HDBaseT2OutputCard()
        {
            SetValue(CardTypeID, nameof(CardType));
        }

        public void Create(DeviceConfiguration configuration, Slot slot)
        {
            Configuration = configuration;
            Slot = slot;
            OutputConnectors.Add((OutputConnector)Configuration.ModelBuilder.Create<HDBaseTOutputConnector>(new { configuration = Configuration }));
            OutputConnectors.Add((OutputConnector)Configuration.ModelBuilder.Create<HDBaseTOutputConnector>(new { configuration = Configuration }));
        }

        public override bool IsSupportedResolution(Resolution resolution, OutputConnector output)
        {
            // Uses the usual width, height and 162 MHz caps, but also rejects any resolution named
            // 1600x1200p60, even if it meets the numeric limits.
            return resolution.HActive <= 1920 && resolution.VActive <= 2016 && resolution.PixelClock <= 162000000 && resolution.Name != "1600x1200p60";
        }
    }
}
