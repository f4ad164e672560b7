/*
 * Access metadata for S/PDIF outputs: on top of the audio output rules, Layout is read from the
 * device and is read-write in XML, and AudioEnable gets a card-dependent read-write rule.
 */
using Panther.Core.Devices.Metadata.Access;
using Panther.Core.Model;

namespace Panther.Core.Devices.Metadata;

public class VPSPDIFOutputConnectorMetaData : VPAudioOutputConnectorMetaData
{
    public override void OnBuild()
    {
        base.OnBuild();

        this[nameof(IVPSPDIFOutputConnector.Layout)].Access.DeviceRead().XmlReadWrite();
        // nameof yields "AudioEnable", the same key the audio base already made read-write, so
        // this conditional rule is set after that one.
        this[nameof(IVPOutputConnector.AudioEnable)].Access.ConditionalReadWrite(IfOnAudio2Input4OutputCard);
    }

    private bool IfOnAudio2Input4OutputCard(object obj, object pValue)
    {
        if (obj is Connector connector)
        {
            // The type test already rules out a null connector; a null Card fails the pattern, so
            // the result is false, as it is for any object that is not a Connector. pValue is
            // ignored.
            return connector?.Card is Audio2Input4OutputCard;
        }

        return false;
    }
}
