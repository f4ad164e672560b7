namespace Panther.Core.Devices.Metadata
{
    /// <summary>
    /// <para>
    /// <b>Changes :</b>
    ///     <list type="bullet">
    ///         <item> Release 36.</item>
    ///     </list>
    /// </para>
    /// </summary>
    public class VWP2SDIOutputConnectorMetaData : VWP2VideoOutputConnectorMetaData
    {
    }
}
