/*
 * Extends the video output connector rules with HDCP entries. The two HDCP state values are read
 * from the device, refreshed on a full sync and read-write in XML, while HDCPDownstream is fully
 * read-write.
 */
using Panther.Core.Devices.Metadata.Access;
using Panther.Core.Model;

namespace Panther.Core.Devices.Metadata;

public class VPHDCPVideoOutputConnectorMetaData: VPVideoOutputConnectorMetaData
{
    public override void OnBuild()
    {
        base.OnBuild();

        // There is no device write in this chain, so HDCPActive is only read back from the device.
        this[nameof(IVPHDCPVideoOutputConnector.HDCPActive)].Access.DeviceRead().DeviceReadOnFullSync().XmlReadWrite();
        this[nameof(IVPHDCPVideoOutputConnector.HDCPDownstream)].Access.ReadWrite();
        this[nameof(IVPHDCPVideoOutputConnector.HDCPStatus)].Access.DeviceRead().DeviceReadOnFullSync().XmlReadWrite();
    }
}
