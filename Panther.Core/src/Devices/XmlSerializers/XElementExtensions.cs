/*
 * Element helpers that the serializers use in pairs: CreateAndAddWithPrefix to write and
 * ElementWithPrefix to read. Both pass the name through PrefixWithParentNodeName, so a save and a
 * later load resolve to the same element name under the same parent.
 */
using System.Xml.Linq;
using Panther.Core.Extensions;

namespace Panther.Core.Devices.XmlSerializers
{
    public static class XElementExtensions
    {
        public static XElement CreateAndAddWithPrefix(this XElement xParent, string name)
        {
            // The new element is named from the parent's PrefixWithParentNodeName, so its final
            // name depends on the element it is added to.
            var newElement = new XElement(xParent.PrefixWithParentNodeName(name));
            xParent.Add(newElement);
            return newElement;
        }

        public static XElement CreateAndAdd(this XElement xParent, string name)
        {
            var newElement = new XElement(name);
            xParent.Add(newElement);
            return newElement;
        }

        public static XElement ElementWithPrefix(this XElement xParent, string name)
        {
            // XElement.Element returns null when no child has the name. Callers must check the
            // result or pass it on knowing it may be null.
            return xParent.Element(xParent.PrefixWithParentNodeName(name));
        }

    }
}
