/*
 * Writes the security settings into a "Security" section with their default settings in a
 * "Defaults" child, and reads them back from the same places. Both objects belong to the
 * configuration and are filled in place rather than replaced.
 */
using System.Xml.Linq;

namespace Panther.Core.Devices.XmlSerializers
{
    /// <summary>
    /// The security settings with their defaults as a child.
    /// </summary>
    public class SecuritySettingsXmlSerializer : XmlSerializerBase
    {
        public override int SerialiseOrder => 200;
        public override int DeserialiseOrder => 200;

        protected override async Task OnSerialiseAsync(XElement xParent)
        {
            var xSecurity = xParent.CreateAndAddWithPrefix("Security");
            // The Defaults child is created before the security settings write into the section.
            var xDefaults = xSecurity.CreateAndAddWithPrefix("Defaults");
            this.Configuration.Security.Serialise(xSecurity, this.SerializerManager);
            this.Configuration.Security.DefaultSettings.Serialise(xDefaults, this.SerializerManager);
        }

        protected override async Task OnDeserialiseAsync(XElement xParent)
        {
            var xSecurity = xParent.ElementWithPrefix("Security");
            // A file without the section leaves the security settings as they are.
            if (xSecurity is null)
            {
                return;
            }

            this.Configuration.Security.Deserialise(xSecurity, this.SerializerManager, this.Configuration);
            // Defaults is optional: without it the default settings keep their values while the
            // rest of the security settings are still read.
            if (xSecurity.ElementWithPrefix("Defaults") is { } xDefaults)
            {
                this.Configuration.Security.DefaultSettings.Deserialise(xDefaults, this.SerializerManager, this.Configuration);
            }
        }
    }
}
