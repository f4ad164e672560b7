using Panther.Core.Helpers;

namespace Panther.Core.Model
{
    /// <summary>
    /// Enumeration to define the encoder bitrate encoding type.
    /// </summary>
    public enum BitrateEncodingType
    {
        /// <summary>
        /// Variable or constant bitrate.
        /// </summary>
        VBR,
        CBR
    }
}
