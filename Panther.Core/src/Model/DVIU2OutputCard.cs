/*
 * Models a two-output card. The constructor stamps the card type, and Create binds it to a
 * configuration and slot and adds two DVIUOutputConnector instances through the model builder.
 */
using Panther.Core.Devices;

namespace Panther.Core.Model
{
    [CardType(CardTypeID)]
    public class DVIU2OutputCard : OutputCard, IVWP1S20SupportCard, IVWP1S6SupportCard, IVWP1S4SupportCard, IMWPSupportCard
    {
        public const string CardTypeID = "DVI_U 2-OUT";

        public DVIU2OutputCard()
        {
            SetValue(CardTypeID, nameof(CardType));
        }

        public void Create(DeviceConfiguration configuration, Slot slot)
        {
            Configuration = configuration;
            Slot = slot;
            // ModelBuilder comes from the configuration assigned above, so these lines must follow
            // that assignment.
            OutputConnectors.Add((OutputConnector)Configuration.ModelBuilder.Create<DVIUOutputConnector>(new { configuration = Configuration }));
            OutputConnectors.Add((OutputConnector)Configuration.ModelBuilder.Create<DVIUOutputConnector>(new { configuration = Configuration }));
        }

        public override bool IsSupportedResolution(Resolution r, OutputConnector output)
        {
            // Width, height and clock must all be in range: 1920x1200 at 154 MHz passes, and
            // 1920x1200 at 193 MHz fails on clock.
            return r.HActive <= 1920 && r.VActive <= 2016 && r.PixelClock <= 162000000;
        }
    }
}
