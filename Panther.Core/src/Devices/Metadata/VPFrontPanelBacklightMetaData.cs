/*
 * Access metadata for the front-panel backlight: it hides the inherited Alias and FullName entries
 * and makes Brightness read-write.
 */
using Panther.Core.Devices.Metadata.Access;
using Panther.Core.Model;

namespace Panther.Core.Devices.Metadata;

public class VPFrontPanelBacklightMetaData: DeviceModelMetaData
{
    public override void OnBuild()
    {
        // The DeviceModelMetaData rules run first, so the lines below are applied after them for
        // the same names.
        base.OnBuild();

        // nameof gives only the bare member name, here "Alias", so the entry is found by that name
        // alone.
        this[nameof(IVPDevice.Alias)].Access.Ignore();
        this[nameof(IVPDevice.FullName)].Access.Ignore();

        //IVPFrontPanelBacklight
        this[nameof(IVPFrontPanelBacklight.Brightness)].Access.ReadWrite();
    }
}
