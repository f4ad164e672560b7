/*
 * Access metadata for audio output connectors: after the output-connector rules are built, three
 * audio settings are made read-write.
 */
using Panther.Core.Devices.Metadata.Access;
using Panther.Core.Model;

namespace Panther.Core.Devices.Metadata;

public class VPAudioOutputConnectorMetaData : VPOutputConnectorMetaData
{
    public override void OnBuild()
    {
        // The base rules run first, and subclasses such as the S/PDIF metadata call this and then
        // change AudioEnable again.
        base.OnBuild();

        this[nameof(IVPAudioOutputConnector.AudioEnable)].Access.ReadWrite();
        this[nameof(IVPAudioOutputConnector.AudioMute)].Access.ReadWrite();
        this[nameof(IVPAudioOutputConnector.AudioFollowWindow)].Access.ReadWrite();
    }
}
