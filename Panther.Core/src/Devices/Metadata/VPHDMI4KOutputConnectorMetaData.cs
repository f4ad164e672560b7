/*
 * Adds to the HDCP video output rules: HDMI is read from the device, read again on a full sync and
 * read-write in XML.
 */
using Panther.Core.Devices.Metadata.Access;
using Panther.Core.Model;

namespace Panther.Core.Devices.Metadata;

public class VPHDMI4KOutputConnectorMetaData : VPHDCPVideoOutputConnectorMetaData
{
    public override void OnBuild()
    {
        base.OnBuild();

        this[nameof(IVPHDMI4KOutputConnector.HDMI)].Access.DeviceRead().DeviceReadOnFullSync().XmlReadWrite();
    }
}
