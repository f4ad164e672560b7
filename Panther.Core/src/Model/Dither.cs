using Panther.Core.Helpers;

namespace Panther.Core.Model
{
    /// <summary>
    /// Enumeration to define the encoder capture dither effect, off or on
    /// </summary>
    public enum Dither
    {
        /// <summary>
        /// Off is 0, so the default value means off.
        /// </summary>
        Off,
        On
    }
}
