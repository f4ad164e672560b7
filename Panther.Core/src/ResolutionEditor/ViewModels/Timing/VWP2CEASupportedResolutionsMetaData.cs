/*
 * Holds a fixed list of resolution tags as a static string array, on a class with no other state
 * or behaviour. Each entry has the form width x height, a scan letter and a whole-number rate,
 * then a dash and a tag. The leading part has the same shape as the names the timing formulas in
 * this document build, but the tag is appended.
 */
namespace Panther.Core.ResolutionEditor.ViewModels.Timing
{
    /// <summary>
    /// Only the static field below carries data, so the list is read through the type name and an
    /// instance adds nothing.
    /// </summary>
    public class VWP2CEASupportedResolutionsMetaData
    {
        /// <summary>
        /// The empty constructor does no setup. The array is filled by its static initializer
        /// before the field is first read.
        /// </summary>
        public VWP2CEASupportedResolutionsMetaData()
        {

        }

        /// <summary>
        /// A lone interlaced 1920x1080 entry comes first, then groups for 1280x720, 1920x1080,
        /// 1680x720, 2560x1080 and 3840x2160, with tags never decreasing from CE39 to CE107.
        /// Neighbouring rates often share one tag: 1280x720p23 and 1280x720p24 both end in -CE60.
        /// One size and rate can also appear under two tags, as 1280x720p23 with -CE60 and with
        /// -CE65. So only the whole string, tag included, identifies one entry, and a match on the
        /// text before the dash can hit two entries.
        /// </summary>
        public static string[] UnsupportedResolutions = {"1920x1080i50-CE39",
                                                        "1280x720p23-CE60",
                                                        "1280x720p24-CE60",
                                                        "1280x720p25-CE61",
                                                        "1280x720p29-CE62",
                                                        "1280x720p30-CE62",
                                                        "1280x720p23-CE65",
                                                        "1280x720p24-CE65",
                                                        "1280x720p25-CE66",
                                                        "1280x720p29-CE67",
                                                        "1280x720p30-CE67",
                                                        "1280x720p50-CE68",
                                                        "1280x720p59-CE69",
                                                        "1280x720p60-CE69",
                                                        "1280x720p100-CE70",
                                                        "1280x720p119-CE71",
                                                        "1280x720p120-CE71",
                                                        "1920x1080p23-CE72",
                                                        "1920x1080p24-CE72",
                                                        "1920x1080p25-CE73",
                                                        "1920x1080p29-CE74",
                                                        "1920x1080p30-CE74",
                                                        "1920x1080p50-CE75",
                                                        "1920x1080p59-CE76",
                                                        "1920x1080p60-CE76",
                                                        "1920x1080p100-CE77",
                                                        "1920x1080p119-CE78",
                                                        "1920x1080p120-CE78",
                                                        "1680x720p23-CE79",
                                                        "1680x720p24-CE79",
                                                        "1680x720p25-CE80",
                                                        "1680x720p29-CE81",
                                                        "1680x720p30-CE81",
                                                        "1680x720p50-CE82",
                                                        "1680x720p59-CE83",
                                                        "1680x720p60-CE83",
                                                        "1680x720p100-CE84",
                                                        "1680x720p119-CE85",
                                                        "1680x720p120-CE85",
                                                        "2560x1080p23-CE86",
                                                        "2560x1080p24-CE86",
                                                        "2560x1080p25-CE87",
                                                        "2560x1080p29-CE88",
                                                        "2560x1080p30-CE88",
                                                        "2560x1080p50-CE89",
                                                        "2560x1080p59-CE90",
                                                        "2560x1080p60-CE90",
                                                        "2560x1080p100-CE91",
                                                        "2560x1080p119-CE92",
                                                        "2560x1080p120-CE92",
                                                        "3840x2160p23-CE103",
                                                        "3840x2160p24-CE103",
                                                        "3840x2160p25-CE104",
                                                        "3840x2160p29-CE105",
                                                        "3840x2160p30-CE105",
                                                        "3840x2160p50-CE106",
                                                        "3840x2160p59-CE107",
                                                        "3840x2160p60-CE107"};
    }
}
