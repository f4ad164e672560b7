/*
 * Keeps FullName and Alias out of all access, and reads ColourRange from the device while saving
 * and loading it as XML.
 */
namespace Panther.Core.Devices.Metadata
{
    public class VPCanvasOptionsMetaData : DeviceModelMetaData
    {
        public override void OnBuild ()
        {
            base.OnBuild ();
            this["FullName"].Access.Ignore ();
            this["Alias"].Access.Ignore ();
            this["ColourRange"].Access.DeviceRead ().XmlReadWrite ();
        }
    }
}
