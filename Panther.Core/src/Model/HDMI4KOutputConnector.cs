namespace Panther.Core.Model
{
    /// <summary>
    /// A HDMI Output with HDCP.
    /// </summary>
    public class HDMI4KOutputConnector : HDCPVideoOutputConnector
    {
        /// <summary>
        /// This 4K HDMI output names a 4K default equipment.
        /// </summary>
        public override string DefaultEquipmentName { get { return "Default 4K 16:9"; } }

        public HDMI4KOutputConnector() : base()
        {
        }
    }
}
