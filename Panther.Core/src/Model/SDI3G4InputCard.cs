/*
 * Models a four-input card. The constructor fixes its card type and fills a name set from
 * SDIResolutions for the ToThreeG flags, and Create adds four SDIInputConnector instances after
 * attaching the configuration and slot. Only non-custom resolutions whose names are in the set are
 * accepted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Panther.Core.Devices;

namespace Panther.Core.Model;

[CardType(CardTypeID)]
public class SDI3G4InputCard : InputCard, IVPS10SupportCard
{
    public const string CardTypeID = "SDI_3G 4-IN";
    public override string ProductIDCode => "8";
    public override string PartDescription => "3G-SDI inputs";
        
    public override ColourSampling[] SupportedColourSampling => new ColourSampling[] { ColourSampling.s422_10 };
        
    readonly HashSet<string> _validResolutions = new HashSet<string>();

    public SDI3G4InputCard()
    {
        SetValue(CardTypeID, nameof(CardType), force: true);
        CreateSupportedResolutionList();
    }

    public void Create(DeviceConfiguration configuration, Slot slot)
    {
        this.Configuration = configuration;
        this.Slot = slot;
        InputConnectors.Add(Configuration.ModelBuilder.Create<SDIInputConnector>(new { Configuration }));
        InputConnectors.Add(Configuration.ModelBuilder.Create<SDIInputConnector>(new { Configuration }));
        InputConnectors.Add(Configuration.ModelBuilder.Create<SDIInputConnector>(new { Configuration }));
        InputConnectors.Add(Configuration.ModelBuilder.Create<SDIInputConnector>(new { Configuration }));
    }

    /// <summary>
    /// Custom resolutions fail before the name lookup, even when their name matches an entry.
    /// </summary>
    public override bool IsSupportedResolution(Resolution r)
    {
        return !r.IsCustom && _validResolutions.Contains(r.Name);
    }

    private void CreateSupportedResolutionList()
    {
        // The set holds whichever groups CreateResolutions yields for the flags in ToThreeG.
        _validResolutions.UnionWith(SDIResolutions.CreateResolutions(SDITransmissionRate.ToThreeG));
    }
}
