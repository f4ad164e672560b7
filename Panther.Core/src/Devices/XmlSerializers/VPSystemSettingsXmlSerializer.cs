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
        /// Adds TemperatureControl and Sensors as children of SystemSettings; deserialising is
        /// inherited and reads only the SystemSettings element itself.
        /// </summary>
        protected override async Task OnSerialiseAsync(XElement xParent)
        {
            var xSystemSettings = xParent.CreateAndAddWithPrefix("SystemSettings");
            this.Configuration.SystemSettings.Serialise(xSystemSettings, this.SerializerManager);

            var xTemperatureControlSettings = xSystemSettings.CreateAndAddWithPrefix("TemperatureControl");
            this.Configuration.SystemSettings.TemperatureControlSettings.Serialise(xTemperatureControlSettings, this.SerializerManager);

            var xSensorSettings = xSystemSettings.CreateAndAddWithPrefix("Sensors");
            this.Configuration.SystemSettings.SensorsSettings.Serialise(xSensorSettings, this.SerializerManager);

        }
    }
}
