/*
 * Describes a reference-lock input card with one connector and the formats it accepts. The
 * constructor fills a set of eleven named formats. Create, which needs a configuration for its
 * model builder, adds the single RefLockInputConnector. IsSupportedResolution accepts only
 * non-custom formats whose name is in that set.
 */
using Panther.Core.Devices;
using System.Collections.Generic;

namespace Panther.Core.Model;

/// <summary>
/// Single-connector reference-lock input; it uses no power.
/// </summary>
[CardType(CardTypeID)]
public class RefLock1InputCard : InputCard, IVPS10SupportCard, IVPS7SupportCard
{
    public const string CardTypeID = "REFLOCK 1-IN";
    public override string ProductIDCode => "R";
    public override string PartDescription => "RefLock inputs";
    public override int PowerUsageWatts => 0;

    readonly HashSet<string> _validResolutions = new HashSet<string>();

    /// <summary>
    /// The set is filled here, so IsSupportedResolution works before Create has run.
    /// </summary>
    public RefLock1InputCard()
    {
        SetValue(CardTypeID, nameof(CardType), force: true);
        SetValue(AllowedCardCategory.Input, nameof(AllowedCardCategory), force: true);
        CreateSupportedResolutionList();
    }

    /// <summary>
    /// Each call appends another connector, so calling it twice would give the card two.
    /// </summary>
    public void Create(DeviceConfiguration configuration, Slot slot)
    {
        this.Configuration = configuration;
        this.Slot = slot;
        InputConnectors.Add(Configuration.ModelBuilder.Create<RefLockInputConnector>(new { Configuration }));
    }

    /// <summary>
    /// Custom timings are always rejected, even when their name matches.
    /// </summary>
    public override bool IsSupportedResolution(Resolution r)
    {
        // Name matching is exact and case-sensitive: 1280x720p50 passes, while 1280x720p25 does
        // not.
        return !r.IsCustom && _validResolutions.Contains(r.Name);
    }

    private void CreateSupportedResolutionList()
    {
        // 720x487 and 720x576 are the only SD entries, and there are no progressive 1080 rates
        // below 50.
        _validResolutions.Add("720x487i59.94");
        _validResolutions.Add("720x576i50");
        _validResolutions.Add("1280x720p50");
        _validResolutions.Add("1280x720p59.94");
        _validResolutions.Add("1280x720p60");
        _validResolutions.Add("1920x1080i50");
        _validResolutions.Add("1920x1080i59.94");
        _validResolutions.Add("1920x1080i60");
        _validResolutions.Add("1920x1080p50");
        _validResolutions.Add("1920x1080p59.94");
        _validResolutions.Add("1920x1080p60");
    }
}
