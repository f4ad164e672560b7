/*
 * Models an input card with four HDMI connectors. It accepts only resolutions within a fixed size
 * and pixel-clock bound and has no named list.
 */
using Panther.Core.Devices;

namespace Panther.Core.Model;

[CardType("HDMI_2K 4-IN")]
public class HDMI2K4InputCard : InputCard, IVPS10SupportCard
{
    public new const string CardTypeID = "HDMI_2K 4-IN";

    public HDMI2K4InputCard()
    {
        SetValue(CardTypeID, "CardType");
    }

    public override string ProductIDCode => "4";

    public override string PartDescription => "1080p HDMI inputs";

    public override ColourSampling[] SupportedColourSampling => new[] { ColourSampling.s444_8 };

    /// <summary>
    /// Sets Configuration before Slot so the slot rules can run, then adds four connectors built by
    /// the configuration's ModelBuilder.
    /// </summary>
    public void Create(DeviceConfiguration configuration, Slot slot)
    {
        Configuration = configuration;
        Slot = slot;
        InputConnectors.Add(Configuration.ModelBuilder.Create<HDMI2KInputConnector>(new { Configuration }));
        InputConnectors.Add(Configuration.ModelBuilder.Create<HDMI2KInputConnector>(new { Configuration }));
        InputConnectors.Add(Configuration.ModelBuilder.Create<HDMI2KInputConnector>(new { Configuration }));
        InputConnectors.Add(Configuration.ModelBuilder.Create<HDMI2KInputConnector>(new { Configuration }));
    }

    public override bool IsSupportedResolution(Resolution r)
    {
        // All three limits must hold. For example, 1920x1200 at 162000000 passes, while 2560x1440
        // fails on width whatever its clock.
        return r.HActive <= 1920 && r.VActive <= 1200 && r.PixelClock <= 162000000;
    }
}
