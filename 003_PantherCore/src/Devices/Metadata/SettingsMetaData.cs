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
/// The unit's FTP client: where it fetches files from.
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
        this[nameof(FtpClientSettings.Password)].Access.ReadWrite();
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
