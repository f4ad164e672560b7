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

        /// <summary>
        /// Gives the attribute a new name, keeping its value and its place among its element's
        /// attributes.
        /// </summary>
        public static void Rename(this XAttribute attribute, string newName)
        {
            var element = attribute.Parent;
            element.ReplaceAttributes(element.Attributes()
                .Select(a => a == attribute ? new XAttribute(newName, a.Value) : a)
                .ToList());
        }
    }
}
