/*
 * Holds a Name, a StartDate and an ExpiryDate as strings plus an on/off Enabled flag in the
 * DeviceModel property store, seeding every key in the constructor. DeepCopy round-trips the
 * object through XmlSerializer, which calls that constructor and then assigns the serialized
 * public properties.
 */
using System;
using System.IO;

using System.Xml.Serialization;

namespace Panther.Core.Model
{
    public class UserCertificateSettings : DeviceModel
    {
        public UserCertificateSettings()
        {
            FullName = "System.Security.Certificates.User";

            SetValue(string.Empty, nameof(Name));
            SetValue(string.Empty, nameof(StartDate));
            SetValue(string.Empty, nameof(ExpiryDate));

            // Enabled is seeded through the overload taking Operation.DefaultValue, unlike the
            // string keys above.
            SetValue(UserCertificate_Enabled.Off, nameof(Enabled), Operation.DefaultValue);
        }

        public UserCertificateSettings DeepCopy()
        {
            System.Xml.Serialization.XmlSerializer xmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(UserCertificateSettings));
            UserCertificateSettings source = null;
            try
            {
                // Serialize the object to a memory stream to convert it to a byte array.
                using (var memoryStream = new System.IO.MemoryStream())
                {
                    xmlSerializer.Serialize(memoryStream, this);
                    // Serialize leaves the stream at its end; without rewinding, Deserialize would
                    // find no XML to read.
                    memoryStream.Position = 0;

                    source = (UserCertificateSettings)xmlSerializer.Deserialize(memoryStream);
                }
                return source;
            }
            catch (Exception e)
            {
                // Any serialization failure yields a fresh default instance instead of throwing,
                // so callers cannot tell it apart from a real copy.
                return new UserCertificateSettings();
            }
        }

        /// <summary>
        /// XmlIgnore keeps Alias out of the XML, so a copy carries whatever Alias a new instance
        /// starts with.
        /// </summary>
        [XmlIgnore]
        public override string Alias
        {
            get => base.Alias;
            set => base.Alias = value;
        }

        public UserCertificate_Enabled Enabled
        {
            get => (UserCertificate_Enabled)GetValue(nameof(Enabled));
            set => SetValue(value, nameof(Enabled));
        }

        public string Name
        {
            get => (string)GetValue(nameof(Name));
            set => SetValueNoTrackUndo(value, nameof(Name));
        }

        public string StartDate
        {
            get => (string)GetValue(nameof(StartDate));
            set => SetValueNoTrackUndo(value, nameof(StartDate));
        }

        public string ExpiryDate
        {
            get => (string)GetValue(nameof(ExpiryDate));
            set => SetValueNoTrackUndo(value, nameof(ExpiryDate));
        }

        public override string ToString()
        {
            return "UserCertificateSettings";
        }
    }
}
