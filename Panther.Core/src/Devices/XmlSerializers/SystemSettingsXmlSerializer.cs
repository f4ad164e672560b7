/*
 * Writes and reads the system settings under a prefixed SystemSettings element at order 100 in
 * both directions, the lowest order among these serializers.
 */
using Panther.Core.Model;
using Panther.Core.Services;
using System.Xml.Linq;

namespace Panther.Core.Devices.XmlSerializers
{
    public class SystemSettingsXmlSerializer : XmlSerializerBase
    {
        public override int SerialiseOrder => 100;
        public override int DeserialiseOrder => 100;

        protected override async Task OnSerialiseAsync(XElement xParent)
        {
            var xSystemSettings = xParent.CreateAndAddWithPrefix("SystemSettings");
            this.Configuration.SystemSettings.Serialise(xSystemSettings, this.SerializerManager);
        }

        protected override async Task OnDeserialiseAsync(XElement xParent)
        {
            // There is no null check, so a missing SystemSettings element reaches Deserialise as
            // null.
            this.Configuration.SystemSettings.Deserialise(xParent.ElementWithPrefix("SystemSettings"), this.SerializerManager);
        }
    }
}
