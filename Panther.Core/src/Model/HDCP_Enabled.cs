namespace Panther.Core.Model
{
    /// <summary>
    /// HDCP support switch: Off as zero, or Supported.
    /// </summary>
    public enum HDCP_Enabled
    {
        Off,
        Supported
    }
}
