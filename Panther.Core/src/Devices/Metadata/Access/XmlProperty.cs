/*
 * Abstract base for XML-side access rules; it only forwards the direction to PropertyAccess.
 */
namespace Panther.Core.Devices.Metadata.Access
{
    public abstract class XmlProperty : PropertyAccess
    {
        public XmlProperty(SerializeDirection direction) : base(direction)
        {
        }
    }
}
