/*
 * Holds the two MPEG-TS encryption strings in the base model's value store and can clone itself
 * through XML. The constructor seeds both with empty defaults so the casting getters have a string
 * to return. DeepCopy serialises the public read/write properties and reads them back into a new
 * instance, whose own constructor supplies FullName because the overrides below are XML-ignored.
 */
using System.IO;
using System.Xml.Serialization;

namespace Panther.Core.Model
{
    /// <summary>
    /// Unit-wide security defaults ("System.Security.Defaults"): the AES key and IV used for
    /// encrypted MPEG-TS streams that carry none of their own, as colon-separated hex bytes.
    /// </summary>
    public class SecurityDefaultsSettings : DeviceModel
    {
        public SecurityDefaultsSettings()
        {
            FullName = "System.Security.Defaults";

            SetValue(string.Empty, nameof(MpegtsKey), Operation.DefaultValue, false, true);
            SetValue(string.Empty, nameof(MpegtsIV), Operation.DefaultValue, false, true);
        }

        public SecurityDefaultsSettings DeepCopy()
        {
            var serializer = new XmlSerializer(typeof(SecurityDefaultsSettings));
            SecurityDefaultsSettings copy;
            using (var ms = new MemoryStream())
            {
                serializer.Serialize(ms, this);
                // Rewinds the stream after writing; without it Deserialize would start at the end
                // and find no XML.
                ms.Position = 0;
                copy = (SecurityDefaultsSettings)serializer.Deserialize(ms);
            }
            return copy;
        }

        [XmlIgnore]
        public override string Alias { get => base.Alias; set => base.Alias = value; }

        [XmlIgnore]
        public override string FullName { get => base.FullName; set => base.FullName = value; }

        public string MpegtsKey
        {
            get => (string)GetValue(nameof(MpegtsKey));
            set => SetValueNoTrackUndo(value, nameof(MpegtsKey));
        }

        public string MpegtsIV
        {
            get => (string)GetValue(nameof(MpegtsIV));
            set => SetValueNoTrackUndo(value, nameof(MpegtsIV));
        }
    }
}
