/*
 * Access metadata for fan and temperature control settings. After the base rules run, FullName and
 * Alias are ignored. FanSpeed and the nine per-fan RPM values are then read from the device and
 * are read-write in XML, with no device write among these calls.
 */
using Panther.Core.Devices.Metadata.Access;
using Panther.Core.Model;

namespace Panther.Core.Devices.Metadata;

public class VPSystemTemperatureControlSettingsMetaData : DeviceModelMetaData
{
    public override void OnBuild()
    {
        // Base first, so the Ignore and access calls below are applied after the base
        // configuration for the same names.
        base.OnBuild();

        this[nameof(IVPDevice.FullName)].Access.Ignore();
        this[nameof(IVPDevice.Alias)].Access.Ignore();

        // FanSpeed uses the same read-only device chain as the RPM readings, so these calls never
        // send it to the device.
        this[nameof(IVPSystemTemperatureControlSettings.FanSpeed)].Access.DeviceRead().XmlReadWrite();
        this[nameof(IVPSystemTemperatureControlSettings.FanRPM_Inlet0)].Access.DeviceRead().XmlReadWrite();
        this[nameof(IVPSystemTemperatureControlSettings.FanRPM_Inlet1)].Access.DeviceRead().XmlReadWrite();
        this[nameof(IVPSystemTemperatureControlSettings.FanRPM_Inlet2)].Access.DeviceRead().XmlReadWrite();
        this[nameof(IVPSystemTemperatureControlSettings.FanRPM_Inlet3)].Access.DeviceRead().XmlReadWrite();
        this[nameof(IVPSystemTemperatureControlSettings.FanRPM_FPGA)].Access.DeviceRead().XmlReadWrite();
        this[nameof(IVPSystemTemperatureControlSettings.FanRPM_Exhaust0)].Access.DeviceRead().XmlReadWrite();
        this[nameof(IVPSystemTemperatureControlSettings.FanRPM_Exhaust1)].Access.DeviceRead().XmlReadWrite();
        this[nameof(IVPSystemTemperatureControlSettings.FanRPM_Exhaust2)].Access.DeviceRead().XmlReadWrite();
        this[nameof(IVPSystemTemperatureControlSettings.FanRPM_Exhaust3)].Access.DeviceRead().XmlReadWrite();
    }
}
