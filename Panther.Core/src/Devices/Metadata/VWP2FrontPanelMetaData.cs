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
    public class VWP2FrontPanelMetaData : DeviceModelMetaData
    {
        /// <summary>
        /// The front panel itself keeps no settings of its own beyond what the base class
        /// registers; Alias and FullName are dropped from every transfer.
        /// </summary>
        public override void OnBuild()
        {
            base.OnBuild();
            this["Alias"].Access.Ignore();
            this["FullName"].Access.Ignore();
        }
    }
}
