/*
 * Sets access for label models. Alias is ignored and Number is read from the device and kept in
 * XML. Every other listed property, covering text, image, colours, alignment, size, crop and
 * date-time format, is read and written on both device and XML.
 */
namespace Panther.Core.Devices.Metadata
{
    public class VPLabelMetaData : DeviceModelMetaData
    {
        public override void OnBuild ()
        {
            base.OnBuild ();
            this["Alias"].Access.Ignore ();
            this["LabelType"].Access.ReadWrite ();
            this["Name"].Access.ReadWrite ();
            this["Text"].Access.ReadWrite ();
            this["ImagePath"].Access.ReadWrite ();
            this["FillColor"].Access.ReadWrite ();
            this["TextColor"].Access.ReadWrite ();
            this["TextFont"].Access.ReadWrite ();
            this["TextFontSize"].Access.ReadWrite ();
            this["BorderColor"].Access.ReadWrite ();
            this["BorderThickness"].Access.ReadWrite ();
            this["HorizontalAlignment"].Access.ReadWrite ();
            this["VerticalAlignment"].Access.ReadWrite ();
            this["Width"].Access.ReadWrite ();
            this["Height"].Access.ReadWrite ();
            this["Margin"].Access.ReadWrite ();
            // Number is the only property here with no device write rule.
            this["Number"].Access.DeviceRead ().XmlReadWrite ();
            this["CropSource"].Access.ReadWrite ();
            this["CropX"].Access.ReadWrite ();
            this["CropY"].Access.ReadWrite ();
            this["CropWidth"].Access.ReadWrite ();
            this["CropHeight"].Access.ReadWrite ();
            this["DateTimeFormat"].Access.ReadWrite ();
        }
    }
}
