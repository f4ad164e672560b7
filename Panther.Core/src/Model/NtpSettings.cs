/*
 * Models the time server settings named "System.Time.NTP". The constructor seeds IPAddress with
 * the converter's NoAddress value and Status with Not_Found as default values. Both setters use
 * SetValueNoTrackUndo rather than SetValue. DeepCopy round-trips the object through XmlSerializer.
 * Alias and FullName are XmlIgnore, so the copy takes its FullName from its constructor.
 */
using System.IO;
using Panther.Core.Devices.CustomTypeConverters;
using System.Xml.Serialization;

namespace Panther.Core.Model
{
    /// <summary>
    /// The time server ("System.Time.NTP") and whether the unit found it.
    /// </summary>
    public class NtpSettings : DeviceModel
    {
        public NtpSettings()
        {
            FullName = "System.Time.NTP";

            SetValue(IP4ToStringPropertyConverter.NoAddress, nameof(IPAddress), Operation.DefaultValue, false, true);
            SetValue(NtpStatus.Not_Found, nameof(Status), Operation.DefaultValue, false, true);
        }

        public NtpSettings DeepCopy()
        {
            var serializer = new XmlSerializer(typeof(NtpSettings));
            NtpSettings copy;
            using (var ms = new MemoryStream())
            {
                serializer.Serialize(ms, this);
                // Rewinds the stream so Deserialize starts at the beginning of the serialized
                // data.
                ms.Position = 0;
                copy = (NtpSettings)serializer.Deserialize(ms);
            }
            return copy;
        }

        [XmlIgnore]
        public override string Alias { get => base.Alias; set => base.Alias = value; }

        [XmlIgnore]
        public override string FullName { get => base.FullName; set => base.FullName = value; }

        /// <summary>
        /// The address is kept as a string, and the named converter governs how it is read and
        /// written.
        /// </summary>
        [PropertyTypeConverter(typeof(IP4ToStringPropertyConverter))]
        public string IPAddress
        {
            get => (string)GetValue(nameof(IPAddress));
            set => SetValueNoTrackUndo(value, nameof(IPAddress));
        }

        public NtpStatus Status
        {
            get => (NtpStatus)GetValue(nameof(Status));
            set => SetValueNoTrackUndo(value, nameof(Status));
        }
    }
}
