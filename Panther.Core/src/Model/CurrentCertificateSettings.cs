using Panther.Core.Devices;
using System.IO;

namespace Panther.Core.Model
{
    //Note, CertificateSettings has its own root node - so it is not derived from ISystemSettings
    //Need a different serializer for this one and we do not want to be deserializing nulls when we do not have CertificateSettings
    public class CurrentCertificateSettings : DeviceModel
    {
        /// <summary>
        /// Fixed FullName; all three fields default to empty strings as baseline values.
        /// </summary>
        public CurrentCertificateSettings()
        {
            FullName = "System.Security.Certificates.Current";

            //defaults
            SetValue(string.Empty, nameof(Name), Operation.DefaultValue, false);
            SetValue(string.Empty, nameof(StartDate), Operation.DefaultValue, false);
            SetValue(string.Empty, nameof(ExpiryDate), Operation.DefaultValue, false);
        }

        /// <summary>
        /// Round-trips this object through XmlSerializer typed for CurrentCertificateSettings.
        /// </summary>
        public CurrentCertificateSettings DeepCopy()
        {
            var xs = new System.Xml.Serialization.XmlSerializer(typeof(CurrentCertificateSettings));
            CurrentCertificateSettings? clone = null;
            using (var memoryStream = new MemoryStream())
            {
                xs.Serialize(memoryStream, this);
                // Rewind so deserialisation reads from the start of what was just written.
                memoryStream.Position = 0;
                clone = (CurrentCertificateSettings?)xs.Deserialize(memoryStream);
            }
            return clone!;
        }

        public string Name
        {
            get { return (string)GetValue(nameof(Name)); }
            set { SetValueNoTrackUndo(value, nameof(Name)); }
        }

        public string StartDate
        {
            get { return (string)GetValue(nameof(StartDate)); }
            set { SetValueNoTrackUndo(value, nameof(StartDate)); }
        }

        public string ExpiryDate
        {
            get { return (string)GetValue(nameof(ExpiryDate)); }
            set { SetValueNoTrackUndo(value, nameof(ExpiryDate)); }
        }

        public override string ToString() => "CurrentCertificateSettings";
    }
}
