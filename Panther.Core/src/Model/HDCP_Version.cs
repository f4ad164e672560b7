using Panther.Core.Helpers;

namespace Panther.Core.Model
{
    /// <summary>
    /// Enumeration to define the HDCP Version.
    /// </summary>
    public enum HDCP_Version
    {
        /// <summary>
        /// All is 0, so the default value allows every version.
        /// </summary>
        All,
        v1_4,
        v2_2
    }
}
