using Panther.Core.Helpers;

namespace Panther.Core.Model;

/// <summary>
/// Enumeration to define the Chroma subsampling, the amount of subsampling done to the colour resolution.
/// </summary>
public enum ColourSampling
{
    /// <summary>
    /// NotSet, None and NULL all display as a blank; the 4:x:x values give the sampling and bit
    /// depth.
    /// </summary>
    [Description(" ", "")]
    NotSet,
    [Description(" ", "")]
    None,
    [Description(" ", "")]
    NULL,
    [Description("4:4:4 8-bit", "")]
    s444_8,
    [Description("4:2:2 10-bit", "")]
    s422_10,
    [Description("4:2:0 8-bit", "")]
    s420_8
}
