/*
 * Configures property access for a system sensor settings model. OnBuild runs the base build
 * first, then sets Ignore on FullName and Alias. After that, every BP_ and PSU1/PSU2 reading is
 * given the same DeviceRead().XmlReadWrite() chain, and none of them gets a ReadWrite or device
 * write call.
 */
namespace Panther.Core.Devices.Metadata
{
    /// <summary>
    /// <b>Changes</b>
    /// <list type="bullet">
    ///     <item> V3.1                  May 2022. NEW </item>
    /// </list>
    /// </summary>
    public class VWP2SystemSensorsSettingsMetaData : DeviceModelMetaData
    {
        public override void OnBuild()
        {
            // Runs first, so the Ignore calls and access chains below are applied after whatever
            // DeviceModelMetaData configures.
            base.OnBuild();
            this["FullName"].Access.Ignore();
            this["Alias"].Access.Ignore();
            // Each reading from here down uses the identical chain. A new sensor entry should
            // follow it. The key is a plain string, so a misspelt name is not caught at compile
            // time.
            this["BP_0v9_degC"].Access.DeviceRead().XmlReadWrite();
            this["BP_0v9_mA"].Access.DeviceRead().XmlReadWrite();
            this["BP_0v9_mV"].Access.DeviceRead().XmlReadWrite();
            this["BP_1v03_mV"].Access.DeviceRead().XmlReadWrite();
            this["BP_1v8_mV"].Access.DeviceRead().XmlReadWrite();
            this["BP_3v0_mV"].Access.DeviceRead().XmlReadWrite();
            this["BP_3v3_mV"].Access.DeviceRead().XmlReadWrite();
            this["BP_5v0_mV"].Access.DeviceRead().XmlReadWrite();
            this["PSU1_mA"].Access.DeviceRead().XmlReadWrite();
            this["PSU1_mV"].Access.DeviceRead().XmlReadWrite();
            this["PSU2_mA"].Access.DeviceRead().XmlReadWrite();
            this["PSU2_mV"].Access.DeviceRead().XmlReadWrite();
            this["PSU1_degC"].Access.DeviceRead().XmlReadWrite();
            this["PSU1_Fan_RPM"].Access.DeviceRead().XmlReadWrite();
            this["PSU2_degC"].Access.DeviceRead().XmlReadWrite();
            this["PSU2_Fan_RPM"].Access.DeviceRead().XmlReadWrite();
            this["BP_FPGACore_degC"].Access.DeviceRead().XmlReadWrite();
            this["BP_AboveFPGA_degC"].Access.DeviceRead().XmlReadWrite();
            this["BP_InletMid_degC"].Access.DeviceRead().XmlReadWrite();
            this["BP_ExhaustHigh_degC"].Access.DeviceRead().XmlReadWrite();
            this["BP_ExhaustMid_degC"].Access.DeviceRead().XmlReadWrite();
            this["BP_CenterLow_degC"].Access.DeviceRead().XmlReadWrite();
            this["BP_ExhaustLow_degC"].Access.DeviceRead().XmlReadWrite();
        }
    }
}
