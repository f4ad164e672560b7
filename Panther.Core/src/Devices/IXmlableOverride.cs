using System.Xml.Linq;

namespace Panther.Core.Devices
{
    /// <summary>
    /// Interface to implement custom xml serialisation.
    /// </summary>
    public interface IXmlableOverride
    {
        /// <summary>
        /// Writes this object into the node itself, replacing the default property-based
        /// serialisation.
        /// </summary>
        void Serialise(XElement node, ISerializeManager manager);
        /// <summary>
        /// Extra arguments are passed through to the implementation.
        /// </summary>
        void Deserialise(XElement node, ISerializeManager manager, params object[] paramaters);
    }


}
