/*
 * Sets access for storyboards: Alias is ignored, and the name, canvas and pixel scale are read and
 * written on both device and XML.
 */
namespace Panther.Core.Devices.Metadata
{
    public class VPStoryboardMetaData : DeviceModelMetaData
    {
        public override void OnBuild ()
        {
            base.OnBuild ();
            this["Alias"].Access.Ignore();
            this["Name"].Access.ReadWrite();
            this["Canvas"].Access.ReadWrite();
            this["PixelScaleX"].Access.ReadWrite();
            this["PixelScaleY"].Access.ReadWrite();
        }
    }
}
