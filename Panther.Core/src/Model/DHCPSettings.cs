using Panther.Core.Devices;
using System.IO;
using System.Xml.Serialization;

//PubApi
namespace Panther.Core.Model
{
    /// <summary>
    /// The DHCP settings class.
    /// </summary>
    public class DHCPSettings : DHCPSettingsBase
    {
        //PubApi
        //PubApi Folder=EthernetSettings
        //PubApi Name=dhcp
        //PubApi Choice=ValueRange
        //PubApi Range=start {}
        //PubApi Example=display all ADA modules://{enter} Ethernet Dhcp {down} {end}{enter}{enter}{up}{up}{up}{enter}{end}
        /// <summary>
        /// Initializes a new instance of the <see cref="DHCPSettings"/> class.
        /// </summary>
        public DHCPSettings()
        {
            FullName = "System.Comms.Ethernet.DHCP";
            // Unlike the Ethernet defaults, the fourth argument here is true.
            this.SetValue<DHCP_Enabled>(DHCP_Enabled.On, "Enabled", Operation.DefaultValue, true,true);
        }

        #region Public Internal API

        public DHCPSettings DeepCopy()
        {
            var serializer = new XmlSerializer(typeof(DHCPSettings));
            DHCPSettings newModel = null;
            using (MemoryStream ms = new MemoryStream())
            {
                serializer.Serialize(ms, this);
                ms.Position = 0;
                newModel = (DHCPSettings)serializer.Deserialize(ms);
            }
            return newModel;
        }

        #endregion

        /// <summary>
        /// Gets or sets a flag indicating if the port is enabled.
        /// </summary>
        //PubApi
        public DHCP_Enabled Enabled
        {
            get { return (DHCP_Enabled)GetValue("Enabled"); }
            // Uses SetValue, not SetValueNoTrackUndo as the other settings do, so this setting
            // takes the tracked path.
            set { SetValue(value, "Enabled"); }
        }
    }
}
