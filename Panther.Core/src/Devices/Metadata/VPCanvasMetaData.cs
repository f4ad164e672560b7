/*
 * Sets the access rules for a canvas model. The window and layout lists and the grid settings are
 * only saved and loaded as XML, StbdCurrent is read from the device and kept in XML, and the audio
 * and pixel scale values get full device and XML read-write.
 */
namespace Panther.Core.Devices.Metadata
{
    public class VPCanvasMetaData : DeviceModelMetaData
    {
        public override void OnBuild ()
        {
            base.OnBuild ();           
            this["WindowList"].Access.XmlReadWrite();
            this["LayoutList"].Access.XmlReadWrite();
            this["StbdCurrent"].Access.DeviceRead().XmlReadWrite();
            this["AudioMode"].Access.ReadWrite();
            this["AudioMute"].Access.ReadWrite();
            this["AudioVolume"].Access.ReadWrite();
            this["AudioSource"].Access.ReadWrite();
            this["AudioFollowWindow"].Access.ReadWrite();
            this["GridSpacingHeight"].Access.XmlReadWrite();
            this["GridSpacingWidth"].Access.XmlReadWrite();
            this["ShowGridLines"].Access.XmlReadWrite();
            this["PixelScaleX"].Access.ReadWrite();
            this["PixelScaleY"].Access.ReadWrite();

        }
    }
}
