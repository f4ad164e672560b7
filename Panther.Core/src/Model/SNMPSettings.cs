/*
 * Holds the unit's SNMP agent settings as DeviceModel values under the full name
 * System.Services.SNMP. The constructor stores a default for each of the eight settings, and every
 * setter goes through SetValueNoTrackUndo. DeepCopy makes an independent copy by an XML round
 * trip, so the copy can be edited or dropped without touching the original.
 */
using System.IO;
using System.Xml.Serialization;

namespace Panther.Core.Model
{
    /// <summary>
    /// SNMP agent settings ("System.Services.SNMP").
    /// </summary>
    public class SNMPSettings : DeviceModel
    {
        public SNMPSettings()
        {
            FullName = "System.Services.SNMP";

            // Each default is stored as Operation.DefaultValue, so every getter has a stored value
            // to cast.
            SetValue(SNMP_Enabled.Off, nameof(Enabled), Operation.DefaultValue, false, true);
            SetValue(string.Empty, nameof(Community), Operation.DefaultValue, false, true);
            SetValue(string.Empty, nameof(Subnet), Operation.DefaultValue, false, true);
            SetValue(string.Empty, nameof(ManagerIPAddress), Operation.DefaultValue, false, true);
            // 162 and 161 are the standard SNMP trap and agent ports.
            SetValue(162, nameof(ManagerPort), Operation.DefaultValue, false, true);
            SetValue(161, nameof(AgentPort), Operation.DefaultValue, false, true);
            SetValue(string.Empty, nameof(SysContact), Operation.DefaultValue, false, true);
            SetValue(string.Empty, nameof(SysLocation), Operation.DefaultValue, false, true);
        }

        public SNMPSettings DeepCopy()
        {
            // XmlSerializer writes the public read/write properties, so the copy carries the eight
            // settings. Alias and FullName are left out by XmlIgnore. FullName comes back through
            // the constructor, which Deserialize runs before it sets the properties.
            var serializer = new XmlSerializer(typeof(SNMPSettings));
            SNMPSettings copy;
            using (var ms = new MemoryStream())
            {
                serializer.Serialize(ms, this);
                // Without rewinding, Deserialize would start reading at the end of the stream.
                ms.Position = 0;
                copy = (SNMPSettings)serializer.Deserialize(ms);
            }
            return copy;
        }

        /// <summary>
        /// XmlIgnore keeps this out of the XML, so DeepCopy does not carry it over.
        /// </summary>
        [XmlIgnore]
        public override string Alias { get => base.Alias; set => base.Alias = value; }

        [XmlIgnore]
        public override string FullName { get => base.FullName; set => base.FullName = value; }

        public SNMP_Enabled Enabled
        {
            // The stored object is cast directly, so a value of another type throws
            // InvalidCastException.
            get => (SNMP_Enabled)GetValue(nameof(Enabled));
            set => SetValueNoTrackUndo(value, nameof(Enabled));
        }

        public string Community
        {
            get => (string)GetValue(nameof(Community));
            set => SetValueNoTrackUndo(value, nameof(Community));
        }

        public string Subnet
        {
            get => (string)GetValue(nameof(Subnet));
            set => SetValueNoTrackUndo(value, nameof(Subnet));
        }

        public string ManagerIPAddress
        {
            get => (string)GetValue(nameof(ManagerIPAddress));
            set => SetValueNoTrackUndo(value, nameof(ManagerIPAddress));
        }

        public int ManagerPort
        {
            get => (int)GetValue(nameof(ManagerPort));
            set => SetValueNoTrackUndo(value, nameof(ManagerPort));
        }

        public int AgentPort
        {
            get => (int)GetValue(nameof(AgentPort));
            set => SetValueNoTrackUndo(value, nameof(AgentPort));
        }

        public string SysContact
        {
            get => (string)GetValue(nameof(SysContact));
            set => SetValueNoTrackUndo(value, nameof(SysContact));
        }

        public string SysLocation
        {
            get => (string)GetValue(nameof(SysLocation));
            set => SetValueNoTrackUndo(value, nameof(SysLocation));
        }
    }
}
