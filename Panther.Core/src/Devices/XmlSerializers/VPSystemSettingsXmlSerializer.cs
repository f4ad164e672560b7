/*
 * Writes the system settings section directly, without calling the base writer, but reads it by
 * running the base reader first and then loading the two extra child sections. Nothing here
 * depends on state other than the shared Configuration and SerializerManager.
 */
using Panther.Core.Model;
using Panther.Core.Services;
using System.Xml.Linq;

namespace Panther.Core.Devices.XmlSerializers
{
    /// <summary>
    /// Same order 100 as the base class; it replaces it rather than running beside it.
    /// </summary>
    public class VPSystemSettingsXmlSerializer : SystemSettingsXmlSerializer
    {
        public override int SerialiseOrder => 100;
        public override int DeserialiseOrder => 100;

        /// <summary>
        /// Adds TemperatureControl and Sensors as children of SystemSettings, and reads them back.
        /// </summary>
        protected override async Task OnSerialiseAsync(XElement xParent)
        {
            var xSystemSettings = xParent.CreateAndAddWithPrefix("SystemSettings");
            this.Configuration.SystemSettings.Serialise(xSystemSettings, this.SerializerManager);

            // Child tags are prefixed from the SystemSettings element's name, so they match the
            // ElementWithPrefix lookups made under that same element when reading.
            var xTemperatureControlSettings = xSystemSettings.CreateAndAddWithPrefix("TemperatureControl");
            this.Configuration.SystemSettings.TemperatureControlSettings.Serialise(xTemperatureControlSettings, this.SerializerManager);

            var xSensorSettings = xSystemSettings.CreateAndAddWithPrefix("Sensors");
            this.Configuration.SystemSettings.SensorsSettings.Serialise(xSensorSettings, this.SerializerManager);

        }

        protected override async Task OnDeserialiseAsync(XElement xParent)
        {
            // The base reader handles SystemSettings itself, so this method only adds the two
            // child sections afterwards.
            await base.OnDeserialiseAsync(xParent);
            var xSystemSettings = xParent.ElementWithPrefix("SystemSettings");
            // If SystemSettings or a child is missing, that child is skipped and its settings stay
            // as they were.
            if (xSystemSettings?.ElementWithPrefix("TemperatureControl") is { } xTemperatureControlSettings)
            {
                this.Configuration.SystemSettings.TemperatureControlSettings.Deserialise(xTemperatureControlSettings, this.SerializerManager);
            }
            if (xSystemSettings?.ElementWithPrefix("Sensors") is { } xSensorSettings)
            {
                this.Configuration.SystemSettings.SensorsSettings.Deserialise(xSensorSettings, this.SerializerManager);
            }
        }
    }
}
