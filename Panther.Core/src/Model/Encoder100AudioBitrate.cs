using Panther.Core.Helpers;

namespace Panther.Core.Model
{
    /// <summary>
    /// Audio bitrates; At192K is listed first, so it is zero.
    /// </summary>
    public enum Encoder100AudioBitrate
    {
        At192K,
        At96K,
        At128K,
        At256K
    }
}
