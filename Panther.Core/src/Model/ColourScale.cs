using Panther.Core.Helpers;

namespace Panther.Core.Model
{
    /// <summary>
    /// Enumeration to define colour scales.
    /// </summary>
    /// <remarks>
    /// NB Above constants uses by Java API. DO NOT ALTER.
    /// </remarks>
    public enum ColourScale
    {
        /// <summary>
        /// Values are numbered from 0 in the order listed; inserting or reordering members changes
        /// the numbers used elsewhere.
        /// </summary>
        [Description("Auto", "Auto")]
        Auto,
        RGB,
        YUV_601,
        YUV_709,
        [Description("Not set", " ")]
        NotSet,
        [Description("Not supported", " ")]
        NotSupported,
        /// <summary>
        /// Second description text is the short dynamic-range tag, e.g. "SDR" or "HDR10".
        /// </summary>
        [Description("SDR | YUV (L) | BT.601", "SDR")]
        SDR_YCCL_601,
        [Description("SDR | YUV (L) | BT.709", "SDR")]
        SDR_YCCL_709,
        [Description("SDR | RGB (L) | BT.709", "SDR")]
        SDR_RGBL_709,
        [Description("SDR | RGB (F) | BT.709", "SDR")]
        SDR_RGBF_709,
        [Description("HLG | YUV (L) | BT.2020", "HLG")]
        HLG_YCCL_2020,
        [Description("HDR10 | YUV (L) | BT.2020", "HDR10")]
        HDR10_YCCL_2020
    }

}
