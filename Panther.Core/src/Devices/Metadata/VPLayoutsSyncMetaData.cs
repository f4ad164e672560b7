/*
 * Sets access for the outputs-sync model. The names are ignored, lock mode and source go both
 * ways, and LockStatus is read from the device, also on full sync, and saved.
 */
namespace Panther.Core.Devices.Metadata
{
    public class VPLayoutsSyncMetaData : DeviceModelMetaData
    {
        public override void OnBuild ()
        {
            base.OnBuild ();
            this["FullName"].Access.Ignore ();
            this["Alias"].Access.Ignore ();
            this["LockMode"].Access.ReadWrite ();
            this["LockSource"].Access.ReadWrite ();
            this["LockStatus"].Access.DeviceRead ().DeviceReadOnFullSync ().XmlReadWrite ();

        }
    }
}
