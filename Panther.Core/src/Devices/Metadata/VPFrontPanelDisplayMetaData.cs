/*
 * Access metadata for the front-panel display: it hides the inherited Alias and FullName entries
 * and makes the four display settings read-write.
 */
using Panther.Core.Devices.Metadata.Access;
using Panther.Core.Model;

namespace Panther.Core.Devices.Metadata;

public class VPFrontPanelDisplayMetaData: DeviceModelMetaData
{
    public override void OnBuild()
    {
        // The base rules run first, so the Ignore calls below come after whatever the base set for
        // those two names.
        base.OnBuild();

        this[nameof(IVPDevice.Alias)].Access.Ignore();
        this[nameof(IVPDevice.FullName)].Access.Ignore();

        //IVPFrontPanelDisplay
        this[nameof(IVPFrontPanelDisplay.Brightness)].Access.ReadWrite();
        // Enabled, ShowIPAddress and ShowServerName get the same read-write access as Brightness.
        this[nameof(IVPFrontPanelDisplay.Enabled)].Access.ReadWrite();
        this[nameof(IVPFrontPanelDisplay.ShowIPAddress)].Access.ReadWrite();
        this[nameof(IVPFrontPanelDisplay.ShowServerName)].Access.ReadWrite();
    }
}
