/*
 * Models an input card with two HDBaseT connectors. It accepts any resolution up to a size and
 * pixel-clock bound, plus a fixed set of named 4K resolutions.
 */
using System.Collections.Generic;
using Panther.Core.Devices;

namespace Panther.Core.Model;

[CardType("HDBASET 2-IN")]
public class HDBaseT2InputCard : InputCard, IVPS10SupportCard
{
    public new const string CardTypeID = "HDBASET 2-IN";
    /// <summary>
    /// Filled only by Create. Before Create runs, only the size and clock bound in
    /// IsSupportedResolution can pass.
    /// </summary>
    private readonly HashSet<string> _validResolutions = new();

    public HDBaseT2InputCard()
    {
        SetValue(CardTypeID, "CardType");
    }

    public override string ProductIDCode => "5";

    public override string PartDescription => "HDbaseT inputs";

    public override ColourSampling[] SupportedColourSampling => new[]
    {
        ColourSampling.s444_8,
        ColourSampling.s420_8
    };

    /// <summary>
    /// Configuration must be set before Slot, because the Slot setter applies rules through
    /// Configuration. It must also be set before the connectors, which are built by its
    /// ModelBuilder.
    /// </summary>
    public void Create(DeviceConfiguration configuration, Slot slot)
    {
        Configuration = configuration;
        Slot = slot;
        CreateSupportedResolutionList();
        InputConnectors.Add(Configuration.ModelBuilder.Create<HDBaseTInputConnector>(new { Configuration }));
        InputConnectors.Add(Configuration.ModelBuilder.Create<HDBaseTInputConnector>(new { Configuration }));
    }

    /// <summary>
    /// For example, 1920x1080 at 148500000 passes the bound. 3840x2160 exceeds it, so it passes
    /// only if its Name exactly matches a listed entry, such as "3840x2160p30".
    /// </summary>
    public override bool IsSupportedResolution(Resolution r)
    {
        if (r.HActive <= 1920 && r.VActive <= 1200 && r.PixelClock <= 162000000)
        {
            return true;
        }

        return _validResolutions.Contains(r.Name);
    }

    private void CreateSupportedResolutionList()
    {
        _validResolutions.Add("3840x2160p23.98");
        _validResolutions.Add("3840x2160p24");
        _validResolutions.Add("3840x2160p25");
        _validResolutions.Add("3840x2160p29.97");
        _validResolutions.Add("3840x2160p30");
        _validResolutions.Add("3840x2160p50");
        _validResolutions.Add("3840x2160p59.94");
        _validResolutions.Add("3840x2160p60");
        _validResolutions.Add("4096x2160p23.98");
        _validResolutions.Add("4096x2160p24");
        _validResolutions.Add("4096x2160p25");
        _validResolutions.Add("4096x2160p29.97");
        _validResolutions.Add("4096x2160p30");
        _validResolutions.Add("4096x2160p50");
        _validResolutions.Add("4096x2160p59.94");
        _validResolutions.Add("4096x2160p60");
    }
}
