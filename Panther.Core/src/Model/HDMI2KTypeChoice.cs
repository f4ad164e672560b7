using Panther.Core.Helpers;

namespace Panther.Core.Model
{
    /// <summary>
    /// Single-member type choice, so HDMI is its only and default value.
    /// </summary>
    public enum HDMI2KTypeChoice
    {
        HDMI
    }
}
