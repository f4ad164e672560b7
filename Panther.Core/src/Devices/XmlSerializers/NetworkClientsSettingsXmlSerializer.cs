/*
 * Writes the network client settings into a "NetworkClients" section with the FTP client settings
 * in an "Ftp" child, and reads them back from the same places. Both settings objects belong to the
 * configuration and are filled in place rather than replaced.
 */
using System.Xml.Linq;

namespace Panther.Core.Devices.XmlSerializers
{
    /// <summary>
    /// The servers the unit connects to, with the FTP client settings as a child.
    /// </summary>
    public class NetworkClientsSettingsXmlSerializer : XmlSerializerBase
    {
        public override int SerialiseOrder => 400;
        public override int DeserialiseOrder => 400;

        protected override async Task OnSerialiseAsync(XElement xParent)
        {
            var xNetworkClients = xParent.CreateAndAddWithPrefix("NetworkClients");
            var xFtp = xNetworkClients.CreateAndAddWithPrefix("Ftp");
            this.Configuration.NetworkClientsSettings.Serialise(xNetworkClients, this.SerializerManager);
            this.Configuration.NetworkClientsSettings.FtpClientSettings.Serialise(xFtp, this.SerializerManager);
        }

        protected override async Task OnDeserialiseAsync(XElement xParent)
        {
            // A missing section returns before either settings object is touched, so both keep
            // their current values.
            var xNetworkClients = xParent.ElementWithPrefix("NetworkClients");
            if (xNetworkClients is null)
            {
                return;
            }

            this.Configuration.NetworkClientsSettings.Deserialise(xNetworkClients, this.SerializerManager, this.Configuration);
            // The Ftp child is optional: without it the FTP client settings keep their values,
            // while the other network client settings are still read.
            if (xNetworkClients.ElementWithPrefix("Ftp") is { } xFtp)
            {
                this.Configuration.NetworkClientsSettings.FtpClientSettings.Deserialise(xFtp, this.SerializerManager, this.Configuration);
            }
        }
    }
}
