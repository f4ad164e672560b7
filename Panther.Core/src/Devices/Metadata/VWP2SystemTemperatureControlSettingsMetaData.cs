/*
 * Configures property access for a temperature control settings model. After the base build,
 * FullName and Alias get Ignore, and FanSpeed plus each FanRPM_ entry gets the same
 * DeviceRead().XmlReadWrite() chain.
 */
namespace Panther.Core.Devices.Metadata
{
    /// <summary>
    /// <b>Changes</b>
    /// <list type="bullet">
    ///     <item> V3.3                  Sep 2022. FanRPM_Exhaust3 added </item>
    ///     <item> V3.1                  May 2022. NEW </item>
    /// </list>
    /// </summary>
    public class VWP2SystemTemperatureControlSettingsMetaData : DeviceModelMetaData
    {
        public override void OnBuild()
        {
            // Base build runs first, so the entries below are configured after it.
            base.OnBuild();
            this["FullName"].Access.Ignore();
            this["Alias"].Access.Ignore();
            // FanSpeed uses the same read-only device chain as the fan readings and is given no
            // device write call here.
            this["FanSpeed"].Access.DeviceRead().XmlReadWrite();
            this["FanRPM_Inlet0"].Access.DeviceRead().XmlReadWrite();
            this["FanRPM_Inlet1"].Access.DeviceRead().XmlReadWrite();
            this["FanRPM_Inlet2"].Access.DeviceRead().XmlReadWrite();
            this["FanRPM_Inlet3"].Access.DeviceRead().XmlReadWrite();
            this["FanRPM_FPGA"].Access.DeviceRead().XmlReadWrite();
            this["FanRPM_Exhaust0"].Access.DeviceRead().XmlReadWrite();
            this["FanRPM_Exhaust1"].Access.DeviceRead().XmlReadWrite();
            this["FanRPM_Exhaust2"].Access.DeviceRead().XmlReadWrite();
            this["FanRPM_Exhaust3"].Access.DeviceRead().XmlReadWrite();
        }
    }
}
