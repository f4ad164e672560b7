/*
 * Models a four-input card with the Input_HB category. The constructor fixes its card type and
 * fills a name set from SDIResolutions. Create attaches the configuration and slot and adds four
 * SDI12GInputConnector instances. A resolution is accepted only if it is not custom and its name
 * is in the set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Panther.Core.Devices;

namespace Panther.Core.Model;

[CardType(CardTypeID)]
public class SDI12G4InputCard : InputCard, IVPS10SupportCard
{
    public const string CardTypeID = "SDI_12G 4-IN";
    public override string ProductIDCode => "G";
    public override string PartDescription => "12G-SDI inputs";

    public override ColourSampling[] SupportedColourSampling => new ColourSampling[] { ColourSampling.s422_10 };
    public override int PowerUsageWatts => 35;
    public override int InterlacedBandwidthMultiplier => 2;
    public override bool SupportsSourceLinking => true;

    readonly HashSet<string> _validResolutions = new HashSet<string>();

    public SDI12G4InputCard()
    {
        SetValue(CardTypeID, nameof(CardType), force: true);
        SetValue(AllowedCardCategory.Input_HB, nameof(AllowedCardCategory), force: true);
        CreateSupportedResolutionList();
    }

    public void Create(DeviceConfiguration configuration, Slot slot)
    {
        this.Configuration = configuration;
        this.Slot = slot;
        InputConnectors.Add(Configuration.ModelBuilder.Create<SDI12GInputConnector>(new { Configuration }));
        InputConnectors.Add(Configuration.ModelBuilder.Create<SDI12GInputConnector>(new { Configuration }));
        InputConnectors.Add(Configuration.ModelBuilder.Create<SDI12GInputConnector>(new { Configuration }));
        InputConnectors.Add(Configuration.ModelBuilder.Create<SDI12GInputConnector>(new { Configuration }));
    }

    /// <summary>
    /// Custom resolutions are rejected even when their name matches an entry, because the name
    /// check runs only after IsCustom is false.
    /// </summary>
    public override bool IsSupportedResolution(Resolution r)
    {
        return !r.IsCustom && _validResolutions.Contains(r.Name);
    }

    private void CreateSupportedResolutionList()
    {
        // Which names land here depends on the flags ToTwelveG includes, since CreateResolutions
        // adds each group whose flag is set; the HashSet drops any repeated names.
        _validResolutions.UnionWith(SDIResolutions.CreateResolutions(SDITransmissionRate.ToTwelveG));        
    }
}
