/*
 * Saves and restores system service settings under a prefixed SystemServicesSettings element, with
 * SNMP settings in a prefixed child of it, at order 650 in both directions.
 */
using Panther.Core.Model;
using Panther.Core.Services;
using System.Xml.Linq;

namespace Panther.Core.Devices.XmlSerializers
{
    public class SystemServicesSettingsXmlSerializer : XmlSerializerBase
    {
        private readonly string RootElementName = "SystemServicesSettings";
        private readonly string SNMPElementName = "SNMP";

        public override int SerialiseOrder => 650;
        public override int DeserialiseOrder => 650;

        protected override async Task OnSerialiseAsync(XElement xParent)
        {
            var rootElement = xParent.CreateAndAddWithPrefix(RootElementName);
            // The SNMP child is attached before the root settings serialise, so it already sits
            // inside rootElement when SystemServicesSettings.Serialise writes there.
            var snmpElement = rootElement.CreateAndAddWithPrefix(SNMPElementName);

            this.Configuration.SystemServicesSettings.Serialise(rootElement, this.SerializerManager);
            this.Configuration.SystemServicesSettings.SNMPSettings.Serialise(snmpElement, this.SerializerManager);

        }

        protected override async Task OnDeserialiseAsync(XElement xParent)
        {
            var rootElement = xParent.ElementWithPrefix(RootElementName);

            // A file without this element leaves the current settings, including SNMP, unchanged.
            if (rootElement is null)
            {
                return;
            }
            this.Configuration.SystemServicesSettings.Deserialise(rootElement, this.SerializerManager);
            // When the SNMP child is absent, ElementWithPrefix yields null and that null is passed
            // straight to SNMPSettings.Deserialise.
            this.Configuration.SystemServicesSettings.SNMPSettings.Deserialise(rootElement.ElementWithPrefix(SNMPElementName), this.SerializerManager);

        }
    }
}
