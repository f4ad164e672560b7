/*
 * Models a four-output card. The constructor builds a name set from the HD, ThreeG, SixG and
 * TwelveG groups of SDIResolutions, and Create adds four SDI12GOutputConnector instances.
 * IsSupportedResolution accepts any non-custom resolution whose name is in that set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Panther.Core.Devices;

namespace Panther.Core.Model;

[CardType(CardTypeID)]
public class SDI12G4OutputCard : OutputCard, IVPS10SupportCard
{
    public const string CardTypeID = "SDI_12G 4-OUT";
    public override string ProductIDCode => "H";
    public override string PartDescription => "12G-SDI outputs";
    public override int PowerUsageWatts => 35;
    public override ColourSampling[] SupportedColourSampling => new ColourSampling[] { ColourSampling.s422_10 };

    readonly HashSet<string> _validResolutions = new HashSet<string>();

    public SDI12G4OutputCard()
    {
        SetValue(CardTypeID, nameof(CardType), force: true);
        CreateSupportedResolutionList();
    }

    public void Create(DeviceConfiguration configuration, Slot slot)
    {
        this.Configuration = configuration;
        this.Slot = slot;
        OutputConnectors.Add(Configuration.ModelBuilder.Create<SDI12GOutputConnector>(new { Configuration }));
        OutputConnectors.Add(Configuration.ModelBuilder.Create<SDI12GOutputConnector>(new { Configuration }));
        OutputConnectors.Add(Configuration.ModelBuilder.Create<SDI12GOutputConnector>(new { Configuration }));
        OutputConnectors.Add(Configuration.ModelBuilder.Create<SDI12GOutputConnector>(new { Configuration }));
    }

    /// <summary>
    /// The output argument is not used, so every connector on the card accepts the same
    /// resolutions.
    /// </summary>
    public override bool IsSupportedResolution(Resolution r, OutputConnector output)
    {
        return !r.IsCustom && _validResolutions.Contains(r.Name);
    }

    private void CreateSupportedResolutionList()
    {
        // SD is not among these flags, so 720x576i50 is rejected, while, for example, 1280x720p50
        // (HD) and 3840x2160p60 (TwelveG) are accepted.
        _validResolutions.UnionWith(SDIResolutions.CreateResolutions(SDITransmissionRate.HD | SDITransmissionRate.ThreeG | SDITransmissionRate.SixG | SDITransmissionRate.TwelveG));
    }
}
