/*
 * Marks a property with a number that ChangeInfo uses to order change records; lower numbers sort
 * first.
 */
using System.Xml.Serialization;

namespace Panther.Core.Devices;

[AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
public class SerializationOrderAttribute : Attribute
{
    public SerializationOrderAttribute(int orderNumber)
    {
        OrderNumber = orderNumber;
    }

    public int OrderNumber { get; private set; }
}
