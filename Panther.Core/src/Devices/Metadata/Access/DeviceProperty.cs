/*
 * Abstract base for device-side access rules; it only forwards the direction to PropertyAccess.
 */
namespace Panther.Core.Devices.Metadata.Access
{
    public abstract class DeviceProperty : PropertyAccess
    {
        public DeviceProperty(SerializeDirection direction) : base(direction)
        {
        }
    }
}
