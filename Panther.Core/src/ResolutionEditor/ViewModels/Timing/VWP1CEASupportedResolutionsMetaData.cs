/*
 * Holds a fixed table of CE timing names under the field UnsupportedResolutions. The class has no
 * methods, so nothing here filters, parses or compares the entries. What the list means depends on
 * the code that reads it. Each entry is one whole string made of width x height, a scan letter p
 * or i with a rate, and a hyphen followed by a CE-prefixed suffix.
 */
namespace Panther.Core.ResolutionEditor.ViewModels.Timing
{
    /// <summary>
    /// The class has no instance members and no constructor of its own. It only holds the static
    /// table, so it is used through the type name and not through an instance.
    /// </summary>
    public class VWP1CEASupportedResolutionsMetaData
    {
        /// <summary>
        /// The 69 entries are grouped by size and, within most groups, listed by rising rate.
        /// Neither part of a string identifies an entry by itself. Several suffixes repeat across
        /// rates: 1280x720p23 and 1280x720p24 both end in CE60. One size and rate also appears with
        /// two suffixes: 3840x2160p23 comes with CE93 and again with CE103. A lookup therefore has
        /// to match the full string, including the suffix, exactly as written here. The field is
        /// public, static and not readonly. Any code can replace the array or change an entry, and
        /// every reader of the type sees the change at once, because all readers share the one
        /// array.
        /// </summary>
        public static string[] UnsupportedResolutions = new string[] { "1920x1080i50-CE39",
                                                                        "1280x720p23-CE60",
                                                                        "1280x720p24-CE60",
                                                                        "1280x720p25-CE61",
                                                                        "1280x720p29-CE62",
                                                                        "1280x720p30-CE62",
                                                                        "1920x1080p119-CE63",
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
                                                                        "3840x2160p23-CE93",
                                                                        "3840x2160p29-CE95",
                                                                        "3840x2160p50-CE96",
                                                                        "3840x2160p59-CE97",
                                                                        "3840x2160p60-CE97",
                                                                        "4096x2160p23-CE98",
                                                                        "4096x2160p29-CE100",
                                                                        "4096x2160p50-CE101",
                                                                        "4096x2160p59-CE102",
                                                                        "4096x2160p60-CE102",
                                                                        "3840x2160p23-CE103",
                                                                        "3840x2160p24-CE103",
                                                                        "3840x2160p25-CE104",
                                                                        "3840x2160p29-CE105",
                                                                        "3840x2160p30-CE105",
                                                                        "3840x2160p50-CE106",
                                                                        "3840x2160p59-CE107",
                                                                        "3840x2160p60-CE107" };
    }
}
