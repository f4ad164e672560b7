/*
 * Describes an on-board card with two HDMI outputs and decides which resolutions it accepts. The
 * constructor fills the inherited custom pixel clock list and a set of named formats. Create must
 * run afterwards with a configuration, because it reads Configuration.ModelBuilder to build both
 * connectors. IsSupportedResolution checks custom timings against size and clock limits, and
 * checks named formats against the set.
 */
using Panther.Core.Devices;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Panther.Core.Model;

/// <summary>
/// On-board card with two HDMI outputs. It accepts both named and custom resolutions.
/// </summary>
[CardType(CardTypeID)]
public class ObHDMI4K2OutputCard : OutputCard, IVPS10SupportCard, IVPS7SupportCard
{
    public const string CardTypeID = "OB_HDMI_4K 2-OUT";

    public override string ProductIDCode => "X";
    public override string PartDescription => "4K@60 HDMI outputs";
    public override int PowerUsageWatts => 35;
    public override bool IsOnBoard => true;
    public override ColourSampling[] SupportedColourSampling => new ColourSampling[] { ColourSampling.s444_8, ColourSampling.s422_10 };

    readonly HashSet<string> _validResolutions = new HashSet<string>();

    /// <summary>
    /// Both lists are filled here rather than in Create, so resolution checks work before the card
    /// has a configuration or any connectors.
    /// </summary>
    public ObHDMI4K2OutputCard()
    {
        SetValue(CardTypeID, nameof(CardType), force: true);
        SetValue(AllowedCardCategory.Output, nameof(AllowedCardCategory), force: true);
        CreateSupportedCustomPixelClockList();
        CreateSupportedResolutionList();
    }

    /// <summary>
    /// Configuration must be assigned first because the builder is read from it. Each call appends
    /// two more connectors to OutputConnectors.
    /// </summary>
    public void Create(DeviceConfiguration configuration, Slot slot)
    {
        this.Configuration = configuration;
        this.Slot = slot;
        OutputConnectors.Add(Configuration.ModelBuilder.Create<HDMI4KOutputConnector>(new { Configuration }));
        OutputConnectors.Add(Configuration.ModelBuilder.Create<HDMI4KOutputConnector>(new { Configuration }));
    }

    /// <summary>
    /// The output argument is ignored; support is the same on both connectors.
    /// </summary>
    public override bool IsSupportedResolution(Resolution r, OutputConnector output)
    {
        // The IsCustom flag alone picks the path, so a custom timing's name is never looked up in
        // the named set.
        if (r.IsCustom)
        {
            // A custom timing is accepted when it fits 3840 by 2528 and its clock is within 100 Hz
            // of a listed clock. For example, 148500050 matches 148500000.
            return r.HActive <= 3840 && r.VActive <= 2528 && SupportedCustomPixelClockValues.Contains(r.PixelClock, DefaultPixelClockComparer);
        }
        // Named formats need an exact, case-sensitive name match, and size and pixel clock are not
        // checked on this path. For example, 3840x2160p60 passes but 4096x2160p60 does not.
        return _validResolutions.Contains(r.Name);
    }

    /// <summary>
    /// Listed clocks come in pairs, each a rate and that rate divided by 1.001, for example
    /// 148500000 and 148351648.
    /// </summary>
    private void CreateSupportedCustomPixelClockList()
    {
        // Each listed clock accepts values up to 100 Hz either side of it. For example, 297000080
        // counts as 297000000, while 296000000 matches none.
        SupportedCustomPixelClockValues.Add(148351648);
        SupportedCustomPixelClockValues.Add(148500000);
        SupportedCustomPixelClockValues.Add(296703296);
        SupportedCustomPixelClockValues.Add(297000000);
        SupportedCustomPixelClockValues.Add(593406593);
        SupportedCustomPixelClockValues.Add(594000000);
    }

    /// <summary>
    /// Twenty-five names: 720p and 1080 formats, 3840x2160 up to 60, and 1080 at 100 to 120. No
    /// 4096-wide or SD format appears.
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
