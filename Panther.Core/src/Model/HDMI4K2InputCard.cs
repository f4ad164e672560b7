/*
 * Models an input card with two HDMI connectors. It accepts any resolution within a size and
 * pixel-clock bound, plus sixteen named 3840 and 4096 by 2160 resolutions. The named set is filled
 * only when Create runs.
 */
using System.Collections.Generic;
using Panther.Core.Devices;

namespace Panther.Core.Model;

[CardType("HDMI_4K 2-IN")]
public class HDMI4K2InputCard : InputCard, IVPS10SupportCard
{
    public new const string CardTypeID = "HDMI_4K 2-IN";
    private readonly HashSet<string> _validResolutions = new();

    public HDMI4K2InputCard()
    {
        SetValue(CardTypeID, "CardType");
        // Writes the same Input category that the InputCard constructor has already set, so the
        // value is unchanged.
        SetValue(AllowedCardCategory.Input, "AllowedCardCategory");
    }

    public override string ProductIDCode => "3";

    public override string PartDescription => "4K@30 HDMI inputs";

    public override ColourSampling[] SupportedColourSampling => new[]
    {
        ColourSampling.s444_8,
        ColourSampling.s420_8
    };

    /// <summary>
    /// Order matters: Configuration is set first so the Slot setter's rules and ModelBuilder have
    /// it, and the named resolutions are filled before the connectors are added.
    /// </summary>
    public void Create(DeviceConfiguration configuration, Slot slot)
    {
        Configuration = configuration;
        Slot = slot;
        CreateSupportedResolutionList();
        InputConnectors.Add(Configuration.ModelBuilder.Create<HDMI4KInputConnector>(new { Configuration }));
        InputConnectors.Add(Configuration.ModelBuilder.Create<HDMI4KInputConnector>(new { Configuration }));
    }

    /// <summary>
    /// For example, 1280x720 at 74250000 passes the bound. 4096x2160p24 passes only by its Name,
    /// and only after Create has filled the set.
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
