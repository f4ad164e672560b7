using Panther.Core.Helpers;

namespace Panther.Core.Model
{
    /// <summary>
    /// HDMI detection result: Not_Found as zero, or Found.
    /// </summary>
    public enum HDMI
    {
        Not_Found,
        Found
    }
}
