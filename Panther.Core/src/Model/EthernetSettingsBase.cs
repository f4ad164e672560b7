using Panther.Core.Devices;
using Panther.Core.Devices.CustomTypeConverters;
using System.Xml.Serialization;

//PubApi
namespace Panther.Core.Model
{
    /// <summary>
    /// The Ethernet settings class.
    /// </summary>
    public abstract class EthernetSettingsBase : DeviceModel
    {
        /// <summary>
        /// Setter ignores the value, so the alias of any derived settings model can't be changed.
        /// </summary>
        [XmlIgnore]
        //PubApi Hidden=
        public override string Alias
        {
            get
            {
                return base.Alias;
            }
            set
            {
            }
        }

        [XmlIgnore]
        //PubApi Hidden=
        public override string FullName
        {
            get
            {
                return base.FullName;
            }
            set
            {
                base.FullName = value;
            }
        }

        #region Public API

        ///// <summary>
        ///// Gets the MAC address.
        ///// </summary>
        //PubApi
        public string MACAddress
        {
            get { return (string)GetValue("MACAddress"); }
            set { SetValueNoTrackUndo(value, "MACAddress"); }
        }

        /// <summary>
        /// Gets the IP address.
        /// </summary>
        //PubApi
        //PubApi Example=set current ADA/Sub.Comms.Ethernet {"IPAddress" : "10.1.1.1"}
        [PropertyTypeConverter(typeof(IP4ToStringPropertyConverter))]
        public string IPAddress
        {
            get { return (string)GetValue("IPAddress"); }
            set { SetValueNoTrackUndo(value, "IPAddress"); }
        }

        /// <summary>
        /// Gets the IP address of the subnet mask.
        /// </summary>
        //PubApi
        //PubApi Example=set current ADA/Sub.Comms.Ethernet {"IPSubnetMask" : "255.255.255.0"}
        [PropertyTypeConverter(typeof(IP4ToStringPropertyConverter))]
        public string IPSubnetMask
        {
            get { return (string)GetValue("IPSubnetMask"); }
            set { SetValueNoTrackUndo(value, "IPSubnetMask"); }
        }

        /// <summary>
        /// Gets the IP address of the gateway.
        /// </summary>
        //PubApi
        //PubApi Example=set current ADA/Sub.Comms.Ethernet {"IPGateway" : "10.1.1.250"}
        [PropertyTypeConverter(typeof(IP4ToStringPropertyConverter))]
        public string IPGateway
        {
            get { return (string)GetValue("IPGateway"); }
            set { SetValueNoTrackUndo(value, "IPGateway"); }
        }

        #endregion
    }
}
