using System.Xml.Linq;

namespace Panther.Core.Devices
{
    /// <summary>
    /// A model written to and read from the configuration file and the unit by its properties
    /// (those the metadata lets through), as XML attributes of one element.
    /// </summary>
    public interface IXmlable
    {
        void Serialise(XElement node, ISerializeManager manager);

        void Deserialise(XElement node, ISerializeManager manager, params object[] parameters);

        /// <summary>
        /// The element of a model the unit listed without its values, built from its current ones.
        /// </summary>
        XElement LazyLoad(ISerializeManager manager);
    }
}
