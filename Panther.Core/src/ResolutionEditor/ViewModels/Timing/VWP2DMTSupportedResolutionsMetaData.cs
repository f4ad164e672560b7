/*
 * Holds a second fixed list of resolution tags as a static string array, shaped like the list
 * beside it: width x height, a scan letter and a whole-number rate, then dash-separated parts
 * ending in a DM tag. The class has no instance state, so the array is read through the type name.
 */
namespace Panther.Core.ResolutionEditor.ViewModels.Timing
{
    public class VWP2DMTSupportedResolutionsMetaData
    {
        public VWP2DMTSupportedResolutionsMetaData()
        {

        }

        /// <summary>
        /// Only the first entry is interlaced. Some entries carry an extra RB part before the tag,
        /// and that part alone can separate two entries of the same size and rate, as
        /// 2560x1600p60-RB-DM4C and 2560x1600p60-DM4D; a check on size and rate without it would
        /// match both. Each tag here appears once, unlike the other list, where neighbouring rates
        /// share a tag.
        /// </summary>
        public static string[] UnsupportedResolutions = {"1024x768i43-DM0F",
                                                        "1280x960p120-RB-DM22",
                                                        "1280x1024p120-RB-DM26",
                                                        "1400x1050p85-DM2C",
                                                        "1400x1050p120-RB-DM2D",
                                                        "1440x900p120-RB-DM32",
                                                        "1600x1200p65-DM34",
                                                        "1600x1200p70-DM35",
                                                        "1600x1200p75-DM36",
                                                        "1600x1200p85-DM37",
                                                        "1600x1200p120-RB-DM38",
                                                        "1680x1050p75-DM3B",
                                                        "1680x1050p85-DM3C",
                                                        "1680x1050p120-RB-DM3D",
                                                        "1792x1344p60-DM3E",
                                                        "1792x1344p75-DM3F",
                                                        "1792x1344p120-RB-DM40",
                                                        "1856x1392p60-DM41",
                                                        "1856x1392p75-DM42",
                                                        "1856x1392p120-RB-DM43",
                                                        "1920x1200p60-DM45",
                                                        "1920x1200p75-DM46",
                                                        "1920x1200p85-DM47",
                                                        "1920x1200p120-RB-DM48",
                                                        "1920x1440p60-DM49",
                                                        "1920x1440p75-DM4A",
                                                        "1920x1440p120-RB-DM4B",
                                                        "2560x1600p60-RB-DM4C",
                                                        "2560x1600p60-DM4D",
                                                        "2560x1600p75-DM4E",
                                                        "2560x1600p85-DM4F",
                                                        "2560x1600p120-RB-DM50"};
    }
}
