/*
 * An unconditional device rule with SerializeDirection.Deserialize; Evalutate keeps the
 * always-true default.
 */
namespace Panther.Core.Devices.Metadata.Access
{
    public class DeviceReadProperty : DeviceProperty
    {
        public DeviceReadProperty():base(SerializeDirection.Deserialize)
        {
        }
    }
}
