/*
 * Models a virtual output card whose Create adds a single SPDIFOutputConnector once the
 * configuration and slot are attached; it keeps OutputCard's defaults for resolutions and colour
 * sampling.
 */
using Panther.Core.Devices;

namespace Panther.Core.Model;

[CardType(CardTypeID)]
public class SPDIF1OutputCard : OutputCard, IVirtualCard
{
    public const string CardTypeID = "SPDIF 1-OUT";

    public SPDIF1OutputCard()
    {
        SetValue(CardTypeID, nameof(CardType), force: true);
    }

    public void Create(DeviceConfiguration configuration, Slot slot)
    {
        this.Configuration = configuration;
        this.Slot = slot;
        OutputConnectors.Add(Configuration.ModelBuilder.Create<SPDIFOutputConnector>(new { Configuration }));
    }
}
