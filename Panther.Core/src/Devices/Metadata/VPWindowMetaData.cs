/*
 * Sets access for window models. Canvas is only written to the device, and every other listed
 * property is read and written on both device and XML.
 */
namespace Panther.Core.Devices.Metadata
{
    public class VPWindowMetaData : DeviceModelMetaData
    {
        public override void OnBuild ()
        {
            base.OnBuild ();
            // Canvas has no read or XML rules, so it is neither read back from the device nor
            // saved.
            this["Canvas"].Access.DeviceWrite ();
            // The input, geometry, border, flip, keying, crop and nesting values each get the four
            // ReadWrite rules: device read, device write, XML read and XML write.
            this["Input"].Access.ReadWrite ();
            this["Width"].Access.ReadWrite ();
            this["Height"].Access.ReadWrite ();
            this["CenterX"].Access.ReadWrite ();
            this["CenterY"].Access.ReadWrite ();
            this["Zorder"].Access.ReadWrite ();
            this["Rotation"].Access.ReadWrite ();
            this["FTB"].Access.ReadWrite ();
            this["BdrRGB"].Access.ReadWrite ();
            this["BdrPixWidth"].Access.ReadWrite ();
            this["HFlip"].Access.ReadWrite ();
            this["VFlip"].Access.ReadWrite ();
            this["SCFTB"].Access.ReadWrite ();
            this["SCHShrink"].Access.ReadWrite ();
            this["SCVShrink"].Access.ReadWrite ();
            this["SCSpin"].Access.ReadWrite ();
            this["KeyingEnabled"].Access.ReadWrite ();
            this["KeyingYMax"].Access.ReadWrite ();
            this["KeyingYMin"].Access.ReadWrite ();
            this["KeyingYSoft"].Access.ReadWrite ();
            this["IsLocked"].Access.ReadWrite ();
            this["IsVisible"].Access.ReadWrite ();
            this["SourceCropLeft"].Access.ReadWrite ();
            this["SourceCropTop"].Access.ReadWrite ();
            this["SourceCropRight"].Access.ReadWrite ();
            this["SourceCropBottom"].Access.ReadWrite ();
            this["Type"].Access.ReadWrite ();
            this["Parent"].Access.ReadWrite ();
            this["RelativeX"].Access.ReadWrite ();
            this["RelativeY"].Access.ReadWrite ();
            this["RelativeWidth"].Access.ReadWrite ();
            this["RelativeHeight"].Access.ReadWrite ();
        }
    }
}
