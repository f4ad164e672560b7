/*
 * A conditional device rule fixed to SerializeDirection.Deserialize; DeviceConditionalProperty
 * stores the predicate.
 */
namespace Panther.Core.Devices.Metadata.Access
{
    public class DeviceConditionalReadProperty : DeviceConditionalProperty
    {
        public DeviceConditionalReadProperty(Func<object, object, bool> condition) : base(condition, SerializeDirection.Deserialize)
        {
        }
    }
}
