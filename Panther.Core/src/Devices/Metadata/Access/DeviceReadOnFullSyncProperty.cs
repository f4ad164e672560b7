/*
 * An unconditional device rule with SerializeDirection.Update; Evalutate keeps the always-true
 * default.
 */
namespace Panther.Core.Devices.Metadata.Access
{
    public class DeviceReadOnFullSyncProperty : DeviceProperty
    {
        public DeviceReadOnFullSyncProperty() : base(SerializeDirection.Update)
        {
        }
    }
}
