/*
 * Writes the Ethernet settings into an Ethernet element with a DHCP child element and reads both
 * back into the existing settings objects, with order value 300 in both directions.
 */
using System.Xml.Linq;

namespace Panther.Core.Devices.XmlSerializers
{
    /// <summary>
    /// The unit's network settings with the DHCP settings as a child.
    /// </summary>
    public class EthernetSettingsXmlSerializer : XmlSerializerBase
    {
        public override int SerialiseOrder => 300;
        public override int DeserialiseOrder => 300;

        protected override async Task OnSerialiseAsync(XElement xParent)
        {
            var xEthernet = xParent.CreateAndAddWithPrefix("Ethernet");
            var xDhcp = xEthernet.CreateAndAddWithPrefix("DHCP");
            this.Configuration.EthernetSettings.Serialise(xEthernet, this.SerializerManager);
            this.Configuration.EthernetSettings.DHCPSettings.Serialise(xDhcp, this.SerializerManager);
        }

        protected override async Task OnDeserialiseAsync(XElement xParent)
        {
            var xEthernet = xParent.ElementWithPrefix("Ethernet");
            // A file without an Ethernet element leaves the current network settings as they are.
            if (xEthernet is null)
            {
                return;
            }

            this.Configuration.EthernetSettings.Deserialise(xEthernet, this.SerializerManager, this.Configuration);
            // A missing DHCP child only skips the DHCP part; the Ethernet settings read above
            // still apply.
            if (xEthernet.ElementWithPrefix("DHCP") is { } xDhcp)
            {
                this.Configuration.EthernetSettings.DHCPSettings.Deserialise(xDhcp, this.SerializerManager, this.Configuration);
            }
        }
    }
}
