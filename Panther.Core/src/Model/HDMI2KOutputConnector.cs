namespace Panther.Core.Model
{
    /// <summary>
    /// A HDMI Output with HDCP.
    /// </summary>
    public class HDMI2KOutputConnector : HDCPVideoOutputConnector
    {
        /// <summary>
        /// HDMI output that only adds HDCP behaviour from its base.
        /// </summary>
        public HDMI2KOutputConnector() : base()
        {
        }
    }
}
