/*
 * Models an input card with four HDMI connectors that supports source linking. It doubles the
 * bandwidth of interlaced input, and its card category replaces the base input category. Named
 * standard resolutions come from a set, while custom ones pass either a 1920 by 1080 bound or an
 * exact 2560 by 1440 progressive match against a pixel-clock list. Both lists are filled only by
 * Create.
 */
using System.Collections.Generic;
using Panther.Core.Devices;

namespace Panther.Core.Model;

[CardType("HDMI_4K 4-IN")]
public class HDMI4K4InputCard : InputCard, IVPS10SupportCard
{
    public new const string CardTypeID = "HDMI_4K 4-IN";
    private readonly HashSet<string> _validResolutions = new();

    public HDMI4K4InputCard()
    {
        SetValue(CardTypeID, "CardType");
        // Replaces the Input category written by the InputCard constructor, which runs first.
        SetValue(AllowedCardCategory.Input_HB, "AllowedCardCategory");
    }

    public override string ProductIDCode => "A";

    public override string PartDescription => "4K@60 HDMI inputs";

    public override int PowerUsageWatts => 35;

    /// <summary>
    /// Doubles the base multiplier of 1 for interlaced resolutions on this card.
    /// </summary>
    public override int InterlacedBandwidthMultiplier => 2;

    public override bool SupportsSourceLinking => true;

    public override ColourSampling[] SupportedColourSampling => new[]
    {
        ColourSampling.s444_8,
        ColourSampling.s422_10,
        ColourSampling.s420_8
    };

    /// <summary>
    /// Sets Configuration before Slot for the slot rules, fills both lookup lists, then adds four
    /// connectors built by ModelBuilder.
    /// </summary>
    public void Create(DeviceConfiguration configuration, Slot slot)
    {
        Configuration = configuration;
        Slot = slot;
        CreateSupportedResolutionList();
        CreateSupportedCustomPixelClockList();
        InputConnectors.Add(Configuration.ModelBuilder.Create<VPHDMI4KInputConnector>(new { Configuration }));
        InputConnectors.Add(Configuration.ModelBuilder.Create<VPHDMI4KInputConnector>(new { Configuration }));
        InputConnectors.Add(Configuration.ModelBuilder.Create<VPHDMI4KInputConnector>(new { Configuration }));
        InputConnectors.Add(Configuration.ModelBuilder.Create<VPHDMI4KInputConnector>(new { Configuration }));
    }

    public override bool IsSupportedResolution(Resolution r)
    {
        if (r.IsCustom)
        {
            // The custom bound here is 1080 lines, not 1200. For example, a custom 1920x1200 fails
            // this branch and then fails the 2560x1440 test as well.
            if (r.HActive <= 1920 && r.VActive <= 1080 && r.PixelClock <= 162000000)
            {
                return true;
            }

            // Uses plain List.Contains, so the clock must equal a listed value exactly. A custom
            // 2560x1440p at 241500000 passes, while one at 241400000 fails.
            return r.HActive == 2560 && r.VActive == 1440 && r.ScanType == ScanType.p && SupportedCustomPixelClockValues.Contains(r.PixelClock);
        }

        // Non-custom resolutions are accepted only by exact Name, with no size or clock check.
        return _validResolutions.Contains(r.Name);
    }

    private void CreateSupportedCustomPixelClockList()
    {
        SupportedCustomPixelClockValues.Add(241500000);
        SupportedCustomPixelClockValues.Add(297000000);
    }

    private void CreateSupportedResolutionList()
    {
        _validResolutions.Add("1280x720p25");
        _validResolutions.Add("1280x720p29.97");
        _validResolutions.Add("1280x720p30");
        _validResolutions.Add("1280x720p50");
        _validResolutions.Add("1280x720p60");
        _validResolutions.Add("1280x720p59.94");
        _validResolutions.Add("1920x1080i50");
        _validResolutions.Add("1920x1080i59.94");
        _validResolutions.Add("1920x1080i60");
        _validResolutions.Add("1920x1080p23.98");
        _validResolutions.Add("1920x1080p24");
        _validResolutions.Add("1920x1080p25");
        _validResolutions.Add("1920x1080p29.97");
        _validResolutions.Add("1920x1080p30");
        _validResolutions.Add("1920x1080p50");
        _validResolutions.Add("1920x1080p59.94");
        _validResolutions.Add("1920x1080p60");
        _validResolutions.Add("1920x1080p100");
        _validResolutions.Add("1920x1080p119.88");
        _validResolutions.Add("1920x1080p120");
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
