/*
 * The SDI output connector uses the video output connector rules without changes.
 */
namespace Panther.Core.Devices.Metadata;

public class VPSDIOutputConnectorMetaData : VPVideoOutputConnectorMetaData
{
}
