/*
 * An unconditional device rule with SerializeDirection.Serialise; Evalutate keeps the always-true
 * default.
 */
namespace Panther.Core.Devices.Metadata.Access
{
    public class DeviceWriteProperty : DeviceProperty
    {
        public DeviceWriteProperty() : base(SerializeDirection.Serialise)
        {
        }
    }
}
