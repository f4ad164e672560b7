/*
 * Defines an on-board input card type registered under CardTypeID, whose constructor forces its
 * card type and its Input category. Create must run before the card is used. It stores the
 * configuration and the slot, fills the set of named 4K modes and adds two HDMI4K input
 * connectors. IsSupportedResolution accepts a mode that fits the size and clock limits, or one
 * whose name is in that set.
 */
using System.Collections.Generic;
using Panther.Core.Devices;

namespace Panther.Core.Model;

/// <summary>
/// On-board card with two HDMI inputs, the input side of ObHDMI4K2OutputCard.
/// </summary>
[CardType(CardTypeID)]
public class ObHDMI4K2InputCard : InputCard, IVPS10SupportCard, IVPS7SupportCard
{
    public const string CardTypeID = "OB_HDMI_4K 2-IN";
    /// <summary>
    /// Stays empty until Create runs, so before then only modes within the limits are accepted.
    /// </summary>
    private readonly HashSet<string> _validResolutions = new();

    public ObHDMI4K2InputCard()
    {
        SetValue(CardTypeID, nameof(CardType), force: true);
        SetValue(AllowedCardCategory.Input, nameof(AllowedCardCategory), force: true);
    }

    public override string ProductIDCode => "X";

    public override string PartDescription => "4K@60 HDMI inputs";

    public override bool IsOnBoard => true;

    public override ColourSampling[] SupportedColourSampling => new[]
    {
        ColourSampling.s444_8,
        ColourSampling.s420_8
    };

    public void Create(DeviceConfiguration configuration, Slot slot)
    {
        Configuration = configuration;
        Slot = slot;
        CreateSupportedResolutionList();
        // Each call builds a separate connector, so the card ends up with two independent inputs.
        InputConnectors.Add(Configuration.ModelBuilder.Create<HDMI4KInputConnector>(new { Configuration }));
        InputConnectors.Add(Configuration.ModelBuilder.Create<HDMI4KInputConnector>(new { Configuration }));
    }

    /// <summary>
    /// Modes up to 1920x1200 at 162 MHz or less pass by limits alone; larger ones must be listed.
    /// </summary>
    public override bool IsSupportedResolution(Resolution r)
    {
        // 1920x1080 at 148.5 MHz passes here. 3840x2160 fails on width and falls through to the
        // name lookup.
        if (r.HActive <= 1920 && r.VActive <= 1200 && r.PixelClock <= 162000000)
        {
            return true;
        }

        return _validResolutions.Contains(r.Name);
    }

    private void CreateSupportedResolutionList()
    {
        // Two widths times eight rates gives 16 names, such as "3840x2160p59.94" and
        // "4096x2160p24".
        foreach (var width in new[] { 3840, 4096 })
        {
            foreach (var rate in new[] { "23.98", "24", "25", "29.97", "30", "50", "59.94", "60" })
            {
                _validResolutions.Add($"{width}x2160p{rate}");
            }
        }
    }
}
