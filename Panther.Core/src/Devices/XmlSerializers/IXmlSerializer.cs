using System.Threading.Tasks;
using System.Xml.Linq;

namespace Panther.Core.Devices.XmlSerializers
{
    /// <summary>
    /// Interface for device configuration Xml serializers.
    /// </summary>
    public interface IXmlSerializer
    {
        #region properties

        /// <summary>
        /// The serializer manager this serializer is registered with.
        /// </summary>
        DeviceConfigurationSerializer SerializerManager { get; set; }

        /// <summary>
        /// Separate ranks let serialise and deserialise run in different sequences.
        /// </summary>
        int SerialiseOrder { get; }

        int DeserialiseOrder { get; }

        #endregion properties

        #region methods

        /// <summary>
        /// Called when this serializer is added to or removed from the manager.
        /// </summary>
        void Registered(DeviceConfigurationSerializer deviceConfigurationSerializer);
        void Unregistered();

        /// <summary>
        /// Serialise product configuration settings to an Xml element.
        /// </summary>
        /// <param name="xParent"></param>
        /// <returns></returns>
        Task SerialiseAsync(XElement xParent);

        /// <summary>
        /// Deserialise product configuration settings from an Xml element.
        /// </summary>
        /// <param name="xParent"></param>
        /// <returns></returns>
        Task DeserialiseAsync(XElement xParent);

        #endregion methods
    }
}
