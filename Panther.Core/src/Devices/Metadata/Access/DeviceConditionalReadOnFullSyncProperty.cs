/*
 * A conditional device rule fixed to SerializeDirection.Update; DeviceConditionalProperty stores
 * the predicate.
 */
namespace Panther.Core.Devices.Metadata.Access
{
    public class DeviceConditionalReadOnFullSyncProperty : DeviceConditionalProperty
    {
        public DeviceConditionalReadOnFullSyncProperty(Func<object, object, bool> condition):base(condition, SerializeDirection.Update)
        {
        }
    }
}
