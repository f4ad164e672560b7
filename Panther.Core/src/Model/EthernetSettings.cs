using Panther.Core.Devices;
using System;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;

//PubApi
namespace Panther.Core.Model
{
    /// <summary>
    /// The Ethernet settings class.
    /// </summary>
    public class EthernetSettings : EthernetSettingsBase
    {
        //PubApi
        //PubApi Folder=EthernetSettings
        //PubApi Name=ethernet
        //PubApi Choice=ValueRange
        //PubApi Range=start {}
        //PubApi Example=display all ADA modules://{enter} Ethernet {down} {end}{enter}{enter}{up}{up}{enter}{end}
        /// <summary>
        /// Initializes a new instance of the <see cref="EthernetSettings"/> class.
        /// </summary>
        public EthernetSettings()
        {
            // Fixed path naming this model; ADA addresses it by this name in the API examples.
            FullName = "System.Comms.Ethernet";

            // Defaults are set in the constructor so a fresh model has a value under every key the
            // getters cast; "On" is a string, not a bool.
            this.SetValue<string>("On", "Enabled", Operation.DefaultValue, false, true);
            this.SetValue<string>("", "MACAddress", Operation.DefaultValue, false, true);
            this.SetValue<string>("0.0.0.0", "IPAddress", Operation.DefaultValue,false, true);
            this.SetValue<string>("0.0.0.0", "IPSubnetMask", Operation.DefaultValue, false, true);
            this.SetValue<string>("0.0.0.0", "IPGateway", Operation.DefaultValue, false, true);
            this.SetValue<uint>(10001u, "CommandPort", Operation.DefaultValue, false, true);
            this.SetValue<Secure_Mode>(Secure_Mode.Off, "SecureMode", Operation.DefaultValue, false, true);
        }

        /// <summary>
        /// Must be called before HasChanges, AcceptChanges or DeepCopy, which all use the DHCP
        /// child this creates.
        /// </summary>
        public void Create(DeviceConfiguration configuration)
        {
            Configuration = configuration;
            _dHCP = Configuration.ModelBuilder.Create<DHCPSettings>(null);
        }

        protected override void OnClosed()
        {
            // Drops the child on close; after this the change checks that reach DHCPSettings fail.
            _dHCP = null;
            base.OnClosed();
        }

        #region Public API

        ///// <summary>
        ///// Gets or sets a flag indicating if the port is enabled.
        ///// </summary>
        [XmlIgnore]
        //PubApi
        public string Enabled
        {
            get { return (string)GetValue("Enabled"); }
            set { SetValueNoTrackUndo(value, "Enabled"); }
        }

        //PubApi
        public Secure_Mode SecureMode
        {
            get { return (Secure_Mode)GetValue("SecureMode"); }
            set { SetValueNoTrackUndo(value, "SecureMode"); }
        }

        //PubApi
        public virtual uint CommandPort
        {
            get { return (uint)GetValue("CommandPort"); }
            set { SetValueNoTrackUndo(value, "CommandPort"); }
        }

        /// <summary>
        /// Returns true if this EthernetSettings or it's children has changes.
        /// </summary>
        /// <returns></returns>
        public override bool HasChanges()
        {
            // Parent counts as changed when only the DHCP child changed.
            return base.HasChanges() || DHCPSettings.HasChanges();
        }

        public override void AcceptChanges()
        {
            base.AcceptChanges();
            DHCPSettings.AcceptChanges();
        }

        //PubApi
        /// <summary>
        /// Gets the DHCPSettings.
        /// </summary>
        [XmlIgnore]
        public DHCPSettings DHCPSettings
        {
            get { return _dHCP; }
            private set { _dHCP = value; }
        }

        private DHCPSettings _dHCP;

        #endregion

        #region Public Internal API

        public EthernetSettings DeepCopy()
        {
            var serializer = new XmlSerializer(typeof(EthernetSettings));
            EthernetSettings newModel = null;
            using (MemoryStream ms = new MemoryStream())
            {
                serializer.Serialize(ms, this);
                ms.Position = 0;
                newModel = (EthernetSettings)serializer.Deserialize(ms);
            }
            // DHCPSettings is XmlIgnore, so the XML round trip leaves it empty; it is copied on
            // its own here.
            newModel.DHCPSettings = this.DHCPSettings.DeepCopy();
            // Enabled is XmlIgnore as well, so it is copied on its own too.
            newModel.Enabled = this.Enabled;
            return newModel;
        }

        #endregion
    }

}
