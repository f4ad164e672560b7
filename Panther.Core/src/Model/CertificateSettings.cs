/*
 * Groups the current and user certificate settings under one model named
 * System.Security.Certificates, and offers a deep copy made by an XML round trip.
 */
using Panther.Core.Extensions;
using Panther.Core.Providers;
using System.Xml.Serialization;

namespace Panther.Core.Model;

public class CertificateSettings : DeviceModel
{
    public CertificateSettings()
    {
        FullName = "System.Security.Certificates";
        CurrentCertificateSettings = ObjectCreator.Create<CurrentCertificateSettings>(null);
        UserCertificateSettings = ObjectCreator.Create<UserCertificateSettings>(null);
    }
    /// <summary>
    /// Serialises this object to a memory stream and reads it back, so the copy holds no references
    /// to this object. The two child settings are marked XmlIgnore, so they are not carried over,
    /// and the copy gets the new ones its own constructor creates.
    /// </summary>
    public CertificateSettings DeepCopy()
    {
        XmlSerializer xmlSerializer = new XmlSerializer(typeof(CertificateSettings));
        CertificateSettings settings = null;
        using (var stream = new System.IO.MemoryStream())
        {
            xmlSerializer.Serialize(stream, this);
            // Rewinds so the deserialiser reads from the start of what was just written.
            stream.Position = 0;
            settings = (CertificateSettings)xmlSerializer.Deserialize(stream);
        }
        return settings;
    }
    [XmlIgnore]
    public CurrentCertificateSettings CurrentCertificateSettings { get; private set; }
    [XmlIgnore]
    public UserCertificateSettings UserCertificateSettings { get; private set; }

    public override string ToString()
    {
        return nameof(CertificateSettings);
    }
}
