/*
 * Models an output card with four HDMI connectors. It accepts custom resolutions up to 3840 by
 * 2528 when their pixel clock matches one of six listed values, and standard resolutions by exact
 * name. Both lists are filled in the constructor, so checks work before Create is called.
 */
using System.Collections.Generic;
using System.Linq;
using Panther.Core.Devices;

namespace Panther.Core.Model;

[CardType("HDMI_4K 4-OUT")]
public class HDMI4K4OutputCard : OutputCard, IVPS10SupportCard
{
    public new const string CardTypeID = "HDMI_4K 4-OUT";
    private readonly HashSet<string> _validResolutions = new();

    public HDMI4K4OutputCard()
    {
        SetValue(CardTypeID, "CardType");
        // Fills the custom clock list and the named set at construction. A card never passed to
        // Create can still validate resolutions.
        CreateSupportedCustomPixelClockList();
        CreateSupportedResolutionList();
    }

    public override string ProductIDCode => "1";

    public override string PartDescription => "4K@60 HDMI outputs";

    public override int PowerUsageWatts => 35;

    public override ColourSampling[] SupportedColourSampling => new[]
    {
        ColourSampling.s444_8,
        ColourSampling.s422_10
    };

    /// <summary>
    /// Sets Configuration before Slot so the slot rules can run, then adds four output connectors
    /// from ModelBuilder.
    /// </summary>
    public void Create(DeviceConfiguration configuration, Slot slot)
    {
        Configuration = configuration;
        Slot = slot;
        OutputConnectors.Add(Configuration.ModelBuilder.Create<HDMI4KOutputConnector>(new { Configuration }));
        OutputConnectors.Add(Configuration.ModelBuilder.Create<HDMI4KOutputConnector>(new { Configuration }));
        OutputConnectors.Add(Configuration.ModelBuilder.Create<HDMI4KOutputConnector>(new { Configuration }));
        OutputConnectors.Add(Configuration.ModelBuilder.Create<HDMI4KOutputConnector>(new { Configuration }));
    }

    public override bool IsSupportedResolution(Resolution r, OutputConnector output)
    {
        if (r.IsCustom)
        {
            // A custom resolution must meet all three limits. The clock is matched through
            // DefaultPixelClockComparer rather than plain equality. The output argument is not
            // used.
            return r.HActive <= 3840 && r.VActive <= 2528 && SupportedCustomPixelClockValues.Contains(r.PixelClock, DefaultPixelClockComparer);
        }

        // Standard resolutions match by exact Name. For example, "1920x1080p120" passes, while
        // "4096x2160p60" is not in the set and fails.
        return _validResolutions.Contains(r.Name);
    }

    private void CreateSupportedCustomPixelClockList()
    {
        SupportedCustomPixelClockValues.Add(148351648);
        SupportedCustomPixelClockValues.Add(148500000);
        SupportedCustomPixelClockValues.Add(296703296);
        SupportedCustomPixelClockValues.Add(297000000);
        SupportedCustomPixelClockValues.Add(593406593);
        SupportedCustomPixelClockValues.Add(594000000);
    }

    /// <summary>
    /// A hash set, so the order of the entries does not matter and duplicates would be ignored.
    /// </summary>
    private void CreateSupportedResolutionList()
    {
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
        _validResolutions.Add("3840x2160p23.98");
        _validResolutions.Add("3840x2160p24");
        _validResolutions.Add("3840x2160p25");
        _validResolutions.Add("3840x2160p29.97");
        _validResolutions.Add("3840x2160p30");
        _validResolutions.Add("3840x2160p50");
        _validResolutions.Add("3840x2160p59.94");
        _validResolutions.Add("3840x2160p60");
        _validResolutions.Add("1920x1080p100");
        _validResolutions.Add("1920x1080p119.88");
        _validResolutions.Add("1920x1080p120");
    }
}
