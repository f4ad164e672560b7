/*
 * Models an output card with eight HDMI connectors. It accepts custom resolutions by size and
 * listed pixel clock, and standard ones by exact name. When one output's resolution changes, its
 * pixel-clock rules are cross-applied with the other output on the same board pair. Both lookup
 * lists are built in the constructor, unlike the input cards, which build theirs in Create.
 */
using System.Collections.Generic;
using System.Linq;
using Panther.Core.Devices;

namespace Panther.Core.Model;

[CardType("HDMI_2K 8-OUT")]
public class HDMI2K8OutputCard : OutputCard, IVPS10SupportCard
{
    public new const string CardTypeID = "HDMI_2K 8-OUT";
    private readonly HashSet<string> _validResolutions = new();

    public HDMI2K8OutputCard()
    {
        SetValue(CardTypeID, "CardType");
        // Both lists are filled here, so IsSupportedResolution works before Create is called.
        CreateSupportedCustomPixelClockList();
        CreateSupportedResolutionList();
    }

    public override string ProductIDCode => "2";

    public override string PartDescription => "1080p HDMI outputs";

    public override int PowerUsageWatts => 35;

    public override ColourSampling[] SupportedColourSampling => new[]
    {
        ColourSampling.s444_8,
        ColourSampling.s422_10
    };

    /// <summary>
    /// Sets Configuration before Slot so the slot rules can run, then adds eight output connectors.
    /// </summary>
    public void Create(DeviceConfiguration configuration, Slot slot)
    {
        Configuration = configuration;
        Slot = slot;
        OutputConnectors.Add(Configuration.ModelBuilder.Create<HDMI2KOutputConnector>(new { Configuration }));
        OutputConnectors.Add(Configuration.ModelBuilder.Create<HDMI2KOutputConnector>(new { Configuration }));
        OutputConnectors.Add(Configuration.ModelBuilder.Create<HDMI2KOutputConnector>(new { Configuration }));
        OutputConnectors.Add(Configuration.ModelBuilder.Create<HDMI2KOutputConnector>(new { Configuration }));
        OutputConnectors.Add(Configuration.ModelBuilder.Create<HDMI2KOutputConnector>(new { Configuration }));
        OutputConnectors.Add(Configuration.ModelBuilder.Create<HDMI2KOutputConnector>(new { Configuration }));
        OutputConnectors.Add(Configuration.ModelBuilder.Create<HDMI2KOutputConnector>(new { Configuration }));
        OutputConnectors.Add(Configuration.ModelBuilder.Create<HDMI2KOutputConnector>(new { Configuration }));
    }

    /// <summary>
    /// Custom resolutions must fit within 1920 by 2528 and have a pixel clock that matches a listed
    /// value under DefaultPixelClockComparer. Any other resolution needs its Name in the set. The
    /// output argument is not used.
    /// </summary>
    public override bool IsSupportedResolution(Resolution r, OutputConnector output)
    {
        if (r.IsCustom)
        {
            return r.HActive <= 1920 && r.VActive <= 2528 && SupportedCustomPixelClockValues.Contains(r.PixelClock, DefaultPixelClockComparer);
        }

        return _validResolutions.Contains(r.Name);
    }

    private void CreateSupportedCustomPixelClockList()
    {
        SupportedCustomPixelClockValues.Add(148351648);
        SupportedCustomPixelClockValues.Add(148500000);
    }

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
    }

    public override void ApplyResolutionChangedRules(VideoOutputConnector referenced)
    {
        var referenceGroupID = OutputCardBoardID(referenced);
        // Groups the card's video outputs by board ID and takes the group with the referenced
        // output's ID. First throws InvalidOperationException if no output of this card has that
        // ID.
        foreach (var videoOutputConnector in OutputConnectors.OfType<VideoOutputConnector>().GroupBy(OutputCardBoardID, x => x)
                     .First(og => og.Key == referenceGroupID))
        {
            if (videoOutputConnector != referenced)
            {
                // The rules are applied in both directions for each partner: the referenced output
                // against the partner, and the partner against the referenced output.
                referenced.ApplyPixelClockRules(videoOutputConnector);
                videoOutputConnector.ApplyPixelClockRules(referenced);
            }
        }
    }


    internal static int OutputCardBoardID(VideoOutputConnector x)
    {
        // Pairs connectors by number: 1 and 2 give 0, 3 and 4 give 1, and 7 and 8 give 3. Number 0
        // also gives 0, because integer division truncates -1/2 to 0.
        return (x.Number - 1) / 2;
    }
}
