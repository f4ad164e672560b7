/*
 * A conditional device rule fixed to SerializeDirection.Serialise; DeviceConditionalProperty
 * stores the predicate.
 */
namespace Panther.Core.Devices.Metadata.Access
{
    public class DeviceConditionalWriteProperty : DeviceConditionalProperty
    {
        public DeviceConditionalWriteProperty(Func<object, object, bool> condition) : base(condition, SerializeDirection.Serialise)
        {
        }
    }
}
