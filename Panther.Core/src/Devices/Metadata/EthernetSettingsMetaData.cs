/*
 * Declares the serialisation and access rules for the Ethernet and DHCP settings models. Every
 * OnBuild calls base.OnBuild first, so rules build up along two chains. The first runs from
 * DeviceModelMetaData through EthernetSettingsBaseMetaData to the Avip and plain Ethernet classes.
 * The second runs from DeviceModelMetaData through DHCPSettingsBaseMetaData to
 * AvipEthernetDhcpSettingsMetaData. Each class then adds or restates rules through
 * this[propertyName].Access, naming properties with nameof, so a renamed property fails at compile
 * time.
 */
using Panther.Core.Devices.Metadata;
using Panther.Core.Model;

namespace Panther.Core.Devices.Metadata;

public class EthernetSettingsBaseMetaData : DeviceModelMetaData
{
    public override void OnBuild()
    {
        // This call must stay first, so that the FullName and Alias rules set by
        // DeviceModelMetaData are issued before the Ignore calls below restate them for these
        // settings objects.
        base.OnBuild();
            
        /////////////////////////////////
        // Serialisation rules
        /////////////////////////////////

        // Do not serialize FullName or Alias
        this[nameof(EthernetSettingsBase.FullName)].Access.Ignore();
        this[nameof(EthernetSettingsBase.Alias)].Access.Ignore();

        this[nameof(EthernetSettingsBase.MACAddress)].Access.DeviceRead().XmlReadWrite();
            
        /////////////////////////////////
        // Validation rules 
        /////////////////////////////////

        this[nameof(EthernetSettingsBase.IPAddress)].Access.ReadWrite();
        this[nameof(EthernetSettingsBase.IPSubnetMask)].Access.ReadWrite();
        this[nameof(EthernetSettingsBase.IPGateway)].Access.ReadWrite();
    }
}

public class AvipEthernetSettingsMetaData : EthernetSettingsBaseMetaData
{
    public override void OnBuild()
    {
        base.OnBuild();
            
        /////////////////////////////////
        // Serialisation rules
        /////////////////////////////////

        // Do not serialize FullName or Alias
        this[nameof(AvipEthernetSettings.FullName)].Access.Ignore();
        this[nameof(AvipEthernetSettings.Alias)].Access.Ignore();

        this[nameof(AvipEthernetSettings.Mode)].Access.ReadWrite();
        // LinkSpeed gets a device read with no XML rule chained, unlike the
        // DeviceRead().XmlReadWrite() fields elsewhere in this file.
        this[nameof(AvipEthernetSettings.LinkSpeed)].Access.DeviceRead();
            
        /////////////////////////////////
        // Validation rules 
        /////////////////////////////////

        this[nameof(AvipEthernetSettings.IP_DNS1)].Access.ReadWrite();
        this[nameof(AvipEthernetSettings.IP_DNS2)].Access.ReadWrite();
    }
}

public class DHCPSettingsBaseMetaData : DeviceModelMetaData
{
    public override void OnBuild()
    {
        base.OnBuild();
            
        /////////////////////////////////
        // Serialisation rules
        /////////////////////////////////

        // Do not serialize FullName or Alias
        this[nameof(DHCPSettingsBase.FullName)].Access.Ignore();
        this[nameof(DHCPSettingsBase.Alias)].Access.Ignore();

        // The Ethernet base marks the address, mask and gateway as ReadWrite, but the DHCP variant
        // only reads them from the device and keeps them in XML, with no device write rule.
        this[nameof(DHCPSettingsBase.IPAddress)].Access.DeviceRead().XmlReadWrite();
        this[nameof(DHCPSettingsBase.IPSubnetMask)].Access.DeviceRead().XmlReadWrite();
        this[nameof(DHCPSettingsBase.IPGateway)].Access.DeviceRead().XmlReadWrite();
    }
}

public class AvipEthernetDhcpSettingsMetaData : DHCPSettingsBaseMetaData
{
    public override void OnBuild()
    {
        base.OnBuild();
            
        /////////////////////////////////
        // Serialisation rules
        /////////////////////////////////

        this[nameof(AvipEthernetDhcpSettings.IP_DNS1)].Access.DeviceRead().XmlReadWrite();
        this[nameof(AvipEthernetDhcpSettings.IP_DNS2)].Access.DeviceRead().XmlReadWrite();
    }
}

public class EthernetSettingsMetaData : EthernetSettingsBaseMetaData
{
    public override void OnBuild()
    {
        base.OnBuild();

        this[nameof(EthernetSettings.SecureMode)].Access.ReadWrite();
        this[nameof(EthernetSettings.CommandPort)].Access.DeviceRead().XmlReadWrite();
    }
}
