/*
 * Access metadata for the front panel itself; it adds nothing beyond hiding the inherited Alias
 * and FullName entries.
 */
using Panther.Core.Devices.Metadata.Access;
using Panther.Core.Model;

namespace Panther.Core.Devices.Metadata;

public class VPFrontPanelMetaData : DeviceModelMetaData
{
    public override void OnBuild()
    {
        base.OnBuild();

        this[nameof(IVPDevice.Alias)].Access.Ignore();
        this[nameof(IVPDevice.FullName)].Access.Ignore();
    }
}
