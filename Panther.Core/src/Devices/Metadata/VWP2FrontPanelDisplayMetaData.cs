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
    public class VWP2FrontPanelDisplayMetaData : DeviceModelMetaData
    {
        /// <summary>
        /// Brightness, Enabled and the two show flags travel both ways; Alias and FullName are
        /// ignored so they are neither read from the hardware nor saved.
        /// </summary>
        public override void OnBuild()
        {
            base.OnBuild();
            this["Alias"].Access.Ignore();
            this["FullName"].Access.Ignore();
            this["Brightness"].Access.ReadWrite();
            this["Enabled"].Access.ReadWrite();
            this["ShowIPAddress"].Access.ReadWrite();
            this["ShowServerName"].Access.ReadWrite();
        }
    }
}
