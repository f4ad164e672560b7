using Panther.Core.Helpers;

namespace Panther.Core.Model
{
    /// <summary>
    /// Enumeration to defines the HDCP status.
    /// <para>Should be replaced with HDCP_Active</para>
    /// </summary>
    public enum HDCP_Status
    {
        /// <summary>
        /// None is 0; the other values name HDCP 1.4 and 2.2.
        /// </summary>
        None,
        v1_4,
        v2_2
    }
}
