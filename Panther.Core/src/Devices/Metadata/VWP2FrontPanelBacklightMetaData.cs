namespace Panther.Core.Devices.Metadata
{
    /// <summary>
    /// <para>
    /// <b>Changes (in addition to Panther400):</b>
    ///     <list type="bullet">
    ///         <item> Release 40.1          Nov 2014. NEW</item>
    ///     </list>
    /// </para>
    /// </summary>
    public class VWP2FrontPanelBacklightMetaData : DeviceModelMetaData
    {
        /// <summary>
        /// Only Brightness is exchanged; the naming properties inherited from the base class are
        /// excluded from device and XML transfer.
        /// </summary>
        public override void OnBuild()
        {
            base.OnBuild();
            this["Alias"].Access.Ignore();
            this["FullName"].Access.Ignore();
            this["Brightness"].Access.ReadWrite();
        }
    }
}
