using Panther.Core.Model;

namespace Panther.Core.Devices.Metadata;

public class DHCPSettingsMetaData : DHCPSettingsBaseMetaData
{
    public override void OnBuild()
    {
        base.OnBuild();

        this[nameof(DHCPSettings.Enabled)].Access.ReadWrite();
    }
}

/// <summary>
/// The unit's FTP client: where it fetches files from. The password is not kept in a file.
/// </summary>
public class FtpClientSettingsMetaData : DeviceModelMetaData
{
    public override void OnBuild()
    {
        base.OnBuild();

        this[nameof(FtpClientSettings.FullName)].Access.Ignore();
        this[nameof(FtpClientSettings.Alias)].Access.Ignore();
        this[nameof(FtpClientSettings.IPAddress)].Access.ReadWrite();
        this[nameof(FtpClientSettings.User)].Access.ReadWrite();
        this[nameof(FtpClientSettings.Password)].Access.DeviceReadWrite();
        this[nameof(FtpClientSettings.Port)].Access.ReadWrite();
        this[nameof(FtpClientSettings.Tls)].Access.ReadWrite();
    }
}

/// <summary>
/// Only the switch is written; the installed certificate's details come from the unit.
/// </summary>
public class UserCertificateSettingsMetaData : DeviceModelMetaData
{
    public override void OnBuild()
    {
        base.OnBuild();

        this[nameof(UserCertificateSettings.FullName)].Access.Ignore();
        this[nameof(UserCertificateSettings.Alias)].Access.Ignore();
        this[nameof(UserCertificateSettings.Enabled)].Access.ReadWrite();
        this[nameof(UserCertificateSettings.Name)].Access.DeviceRead().XmlReadWrite();
        this[nameof(UserCertificateSettings.StartDate)].Access.DeviceRead().XmlReadWrite();
        this[nameof(UserCertificateSettings.ExpiryDate)].Access.DeviceRead().XmlReadWrite();
    }
}

/// <summary>
/// A container of the client settings; it has no fields of its own.
/// </summary>
public class NetworkClientsSettingsMetaData : DeviceModelMetaData
{
    public override void OnBuild()
    {
        base.OnBuild();

        this[nameof(NetworkClientsSettings.FullName)].Access.Ignore();
        this[nameof(NetworkClientsSettings.Alias)].Access.Ignore();
    }
}

/// <summary>
/// A container of the service settings; it has no fields of its own.
/// </summary>
public class SystemServicesSettingsMetaData : DeviceModelMetaData
{
    public override void OnBuild()
    {
        base.OnBuild();

        this[nameof(SystemServicesSettings.FullName)].Access.Ignore();
        this[nameof(SystemServicesSettings.Alias)].Access.Ignore();
    }
}

public class SNMPServiceSettingsMetaData : DeviceModelMetaData
{
    public override void OnBuild()
    {
        base.OnBuild();

        this[nameof(SNMPSettings.FullName)].Access.Ignore();
        this[nameof(SNMPSettings.Alias)].Access.Ignore();
        this[nameof(SNMPSettings.Enabled)].Access.ReadWrite();
        this[nameof(SNMPSettings.Community)].Access.ReadWrite();
        this[nameof(SNMPSettings.Subnet)].Access.ReadWrite();
        this[nameof(SNMPSettings.ManagerIPAddress)].Access.ReadWrite();
        this[nameof(SNMPSettings.ManagerPort)].Access.ReadWrite();
        this[nameof(SNMPSettings.AgentPort)].Access.ReadWrite();
        this[nameof(SNMPSettings.SysContact)].Access.ReadWrite();
        this[nameof(SNMPSettings.SysLocation)].Access.ReadWrite();
    }
}

/// <summary>
/// The unit's accounts. Passwords go to and from the unit only, never into a file. The logged-in
/// user is the unit's to report and is never kept in a file either, so a loaded file is edited
/// with every part open.
/// </summary>
public class SecuritySettingsMetaData : DeviceModelMetaData
{
    public override void OnBuild()
    {
        base.OnBuild();

        this[nameof(SecuritySettings.FullName)].Access.Ignore();
        this[nameof(SecuritySettings.Alias)].Access.Ignore();
        this[nameof(SecuritySettings.AdminUsername)].Access.ReadWrite();
        this[nameof(SecuritySettings.AdminPassword)].Access.DeviceReadWrite();
        this[nameof(SecuritySettings.AdminRole)].Access.ReadWrite();
        this[nameof(SecuritySettings.AdminTimeout)].Access.ReadWrite();
        this[nameof(SecuritySettings.User1Username)].Access.ReadWrite();
        this[nameof(SecuritySettings.User1Password)].Access.DeviceReadWrite();
        this[nameof(SecuritySettings.User1Role)].Access.ReadWrite();
        this[nameof(SecuritySettings.User1Timeout)].Access.ReadWrite();
        this[nameof(SecuritySettings.User2Username)].Access.ReadWrite();
        this[nameof(SecuritySettings.User2Password)].Access.DeviceReadWrite();
        this[nameof(SecuritySettings.User2Role)].Access.ReadWrite();
        this[nameof(SecuritySettings.User2Timeout)].Access.ReadWrite();
        this[nameof(SecuritySettings.User3Username)].Access.ReadWrite();
        this[nameof(SecuritySettings.User3Password)].Access.DeviceReadWrite();
        this[nameof(SecuritySettings.User3Role)].Access.ReadWrite();
        this[nameof(SecuritySettings.User3Timeout)].Access.ReadWrite();
        this[nameof(SecuritySettings.User4Username)].Access.ReadWrite();
        this[nameof(SecuritySettings.User4Password)].Access.DeviceReadWrite();
        this[nameof(SecuritySettings.User4Role)].Access.ReadWrite();
        this[nameof(SecuritySettings.User4Timeout)].Access.ReadWrite();
        this[nameof(SecuritySettings.CurrentUser)].Access.DeviceRead();
    }
}

public class SecurityDefaultsSettingsMetaData : DeviceModelMetaData
{
    public override void OnBuild()
    {
        base.OnBuild();

        this[nameof(SecurityDefaultsSettings.FullName)].Access.Ignore();
        this[nameof(SecurityDefaultsSettings.Alias)].Access.Ignore();
        this[nameof(SecurityDefaultsSettings.MpegtsKey)].Access.ReadWrite();
        this[nameof(SecurityDefaultsSettings.MpegtsIV)].Access.ReadWrite();
    }
}

/// <summary>
/// The time server address is set; whether the unit reaches it is only read.
/// </summary>
public class NtpSettingsMetaData : DeviceModelMetaData
{
    public override void OnBuild()
    {
        base.OnBuild();

        this[nameof(NtpSettings.FullName)].Access.Ignore();
        this[nameof(NtpSettings.Alias)].Access.Ignore();
        this[nameof(NtpSettings.IPAddress)].Access.ReadWrite();
        this[nameof(NtpSettings.Status)].Access.DeviceRead().DeviceReadOnFullSync();
    }
}
