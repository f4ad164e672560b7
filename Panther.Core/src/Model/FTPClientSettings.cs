/*
 * Holds FTP client connection settings (address, user, password, port and TLS choice) in the
 * DeviceModel value store under the path System.Clients.Ftp. The constructor seeds a default for
 * each value. DeepCopy clones through an XML round trip that skips the XmlIgnore Alias and
 * FullName. OnDeserialise runs base loading only for elements that have attributes.
 */
using Panther.Core.Devices;
using System.ComponentModel;
using System.IO;
using System.Xml.Linq;
using System.Xml.Serialization;

//PubApi
namespace Panther.Core.Model
{
    //PubApi
    public class FtpClientSettings : DeviceModel
    {
        public FtpClientSettings()
        {
            FullName = "System.Clients.Ftp";

            // Empty-string defaults, so an unset address, user or password reads as "" rather than
            // null.
            SetValue<string>("", "IPAddress", Operation.DefaultValue, false, true);
            SetValue<string>("", "User", Operation.DefaultValue, false, true);
            SetValue<string>("", "Password", Operation.DefaultValue, false, true);

            // Port 21 is the standard FTP control port, and TLS starts off.
            SetValue<int>(21, "Port", Operation.DefaultValue, false, true);
            SetValue<FtpUseTls>(FtpUseTls.No, "Tls", Operation.DefaultValue, false, true);
        }

        public FtpClientSettings DeepCopy()
        {
            var serializer = new XmlSerializer(typeof(FtpClientSettings));
            FtpClientSettings newModel = null;
            using (MemoryStream ms = new MemoryStream())
            {
                serializer.Serialize(ms, this);
                ms.Position = 0;
                // FullName is XmlIgnore, so the copy's FullName comes from its own constructor,
                // System.Clients.Ftp.
                newModel = (FtpClientSettings)serializer.Deserialize(ms);
            }
            return newModel;
        }

        //PubApi
        [XmlIgnore]
        public override string Alias
        {
            get
            {
                return base.Alias;
            }
            set
            {
                base.Alias = value;
            }
        }

        //PubApi
        [XmlIgnore]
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

        //PubApi
        public string IPAddress
        {
            get { return (string)GetValue("IPAddress"); }
            set { SetValueNoTrackUndo(value, "IPAddress"); }
        }

        //PubApi
        public string User
        {
            get { return (string)GetValue("User"); }
            set { SetValueNoTrackUndo(value, "User"); }
        }

        //PubApi
        public string Password
        {
            get { return (string)GetValue("Password"); }
            set { SetValueNoTrackUndo(value, "Password"); }
        }

        //PubApi
        public int Port
        {
            get { return (int)GetValue("Port"); }
            set { SetValueNoTrackUndo(value, "Port"); }
        }

        //PubApi
        public FtpUseTls Tls
        {
            get { return (FtpUseTls)GetValue("Tls"); }
            set { SetValueNoTrackUndo(value, "Tls"); }
        }

        public override void OnDeserialise(XElement node, ISerializeManager manager, params object[] parameters)
        {
            // Base deserialisation runs only when the element has attributes; an attribute-less
            // element leaves every value at its constructor default.
            if (node.HasAttributes)
            {
                base.OnDeserialise(node, manager, parameters);
            }
        }
    }
}
