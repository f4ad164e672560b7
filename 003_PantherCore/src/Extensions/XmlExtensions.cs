using System.Xml.Linq;

namespace Panther.Core.Extensions
{
    public static class XmlExtensions
    {
        /// <summary>
        /// A child node name in the configuration layout: the parent's name, a dot, the name.
        /// </summary>
        public static string PrefixWithParentNodeName(this XElement parent, string name)
        {
            return parent.Name.LocalName + "." + name;
        }
    }
}
