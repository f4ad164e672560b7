/*
 * Holds the serialize direction and a predicate hook for every device and XML access rule.
 * Unconditional subclasses keep the default Evalutate, which returns true, and conditional
 * subclasses override it to call their delegate.
 */
using System.Xml.Serialization;

namespace Panther.Core.Devices.Metadata.Access
{
    public abstract class PropertyAccess
    {
        /// <summary>
        /// The setter is public, so the direction given to the constructor can be changed later.
        /// </summary>
        public SerializeDirection Direction { get; set; }

        public PropertyAccess(SerializeDirection direction)
        {
            Direction = direction;
        }

        public virtual bool Evalutate(object obj, object pValue)
        {
            return true;
        }
    }
}
