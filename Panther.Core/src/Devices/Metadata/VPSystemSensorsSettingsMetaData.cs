/*
 * Access metadata for the system sensor readings. After the DeviceModelMetaData rules run, the
 * inherited FullName and Alias entries are ignored. All 22 sensor values then get the same pair of
 * rules: read from the device, and read-write in XML. None of these calls asks for a device write,
 * so the readings only flow from the device into the model and XML.
 */
using Panther.Core.Devices.Metadata.Access;
using Panther.Core.Model;

namespace Panther.Core.Devices.Metadata;

public class VPSystemSensorsSettingsMetaData: DeviceModelMetaData
{
    public override void OnBuild()
    {
        // Runs the base rules first, so the Ignore calls below come after the base's own setup for
        // those names.
        base.OnBuild();

        // Both entries belong to IVPDevice and are configured here by their bare names, which
        // nameof produces.
        this[nameof(IVPDevice.FullName)].Access.Ignore();
        this[nameof(IVPDevice.Alias)].Access.Ignore();

        // Each line chains DeviceRead into XmlReadWrite on the same access object; the suffixes
        // such as _degC, _mA, _mV and _RPM are only part of the property names.
        this[nameof(IVPSystemSensorsSettings.BP0v9_degC)].Access.DeviceRead().XmlReadWrite();
        this[nameof(IVPSystemSensorsSettings.BP0v9_mA)].Access.DeviceRead().XmlReadWrite();
        this[nameof(IVPSystemSensorsSettings.BP0v9_mV)].Access.DeviceRead().XmlReadWrite();
        this[nameof(IVPSystemSensorsSettings.BP1v03_mV)].Access.DeviceRead().XmlReadWrite();
        this[nameof(IVPSystemSensorsSettings.BP1v2_mV)].Access.DeviceRead().XmlReadWrite();
        this[nameof(IVPSystemSensorsSettings.BP1v5_mV)].Access.DeviceRead().XmlReadWrite();
        this[nameof(IVPSystemSensorsSettings.BP1v8_mV)].Access.DeviceRead().XmlReadWrite();
        this[nameof(IVPSystemSensorsSettings.BP2v5_mV)].Access.DeviceRead().XmlReadWrite();
        this[nameof(IVPSystemSensorsSettings.BP3v0_mV)].Access.DeviceRead().XmlReadWrite();
        this[nameof(IVPSystemSensorsSettings.BP3v3_mV)].Access.DeviceRead().XmlReadWrite();
        this[nameof(IVPSystemSensorsSettings.BP5v0_mV)].Access.DeviceRead().XmlReadWrite();
        this[nameof(IVPSystemSensorsSettings.PSU1_mA)].Access.DeviceRead().XmlReadWrite();
        this[nameof(IVPSystemSensorsSettings.PSU1_mV)].Access.DeviceRead().XmlReadWrite();
        this[nameof(IVPSystemSensorsSettings.PSU2_mA)].Access.DeviceRead().XmlReadWrite();
        this[nameof(IVPSystemSensorsSettings.PSU2_mV)].Access.DeviceRead().XmlReadWrite();
        this[nameof(IVPSystemSensorsSettings.PSU1_degC)].Access.DeviceRead().XmlReadWrite();
        this[nameof(IVPSystemSensorsSettings.PSU1Fan_RPM)].Access.DeviceRead().XmlReadWrite();
        this[nameof(IVPSystemSensorsSettings.PSU2_degC)].Access.DeviceRead().XmlReadWrite();
        this[nameof(IVPSystemSensorsSettings.PSU2Fan_RPM)].Access.DeviceRead().XmlReadWrite();
        this[nameof(IVPSystemSensorsSettings.BPTemperature_degC)].Access.DeviceRead().XmlReadWrite();
        this[nameof(IVPSystemSensorsSettings.BPFPGACore_degC)].Access.DeviceRead().XmlReadWrite();
        // The last sensor entry; a new reading needs its own line with the same chain, or it keeps
        // only what the base configured.
        this[nameof(IVPSystemSensorsSettings.BPCenterLow_degC)].Access.DeviceRead().XmlReadWrite();
    }
}
