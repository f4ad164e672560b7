/*
 * Sets access for layout models. Canvas is only written to the device, Mode is read from it and
 * kept in XML, and OutputList lives only in XML. The size, centre, frame rate and lock values go
 * both ways.
 */
using Panther.Core.Model;
namespace Panther.Core.Devices.Metadata
{
    public class VPLayoutMetaData : DeviceModelMetaData
    {
        public override void OnBuild ()
        {
            base.OnBuild ();
            this["Canvas"].Access.DeviceWrite ();
            this["CanWidth4kUnit"].Access.ReadWrite ();
            this["CanHeight4kUnit"].Access.ReadWrite ();
            this["CanXCentre"].Access.ReadWrite ();
            this["CanYCentre"].Access.ReadWrite ();
            this["Mode"].Access.DeviceRead ().XmlReadWrite ();
            this["OutputList"].Access.XmlReadWrite ();
            this["FrameRate"].Access.ReadWrite ();
            this["Lock"].Access.ReadWrite ();

        }
    }
}
