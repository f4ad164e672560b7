/*
 * Extends VWP output connector metadata with HDMI, CloneOutput, Layout and AudioEnable entries,
 * using predicates to make some access conditional.
 */
using Panther.Core.Model;

namespace Panther.Core.Devices.Metadata
{
    public class VWPHDMI2KOutputConnectorMetaData : HDCPVWPVideoOutputConnectorMetaData
    {
        public override void OnBuild()
        {
            base.OnBuild();
            this["HDMI"].Access.DeviceRead().DeviceReadOnFullSync().XmlReadWrite();
        }
    }

    public class VWPHDMI4KOutputConnectorMetaData : HDCPVWPVideoOutputConnectorMetaData
    {
        public override void OnBuild()
        {
            // CloneOutput is configured before base.OnBuild, so any settings the base chain
            // applies to this entry come afterwards. Its clone predicate is attached through
            // ConditionalReadWrite, not DeviceConditionalWrite.
            this["CloneOutput"].Access.ReadWrite()
                .DeviceConditionalWrite(IfOut1)
                .ConditionalReadWrite(IfClonningSupported);

            base.OnBuild();
            this["HDMI"].Access.DeviceRead().DeviceReadOnFullSync().XmlReadWrite();
        }
    }

    public class VWPSDIOutputConnectorMetaData : VWPVideoOutputConnectorMetaData
    {
    }

    public class VWPSPDIFOutputConnectortMetaData : VWPAudioOutputConnectortMetaData
    {
        public override void OnBuild()
        {
            base.OnBuild();
            this["Layout"].Access.DeviceRead().XmlReadWrite();
            this["AudioEnable"].Access.ConditionalReadWrite(IfOnAudio2Input4OutputCard);
        }

        /// <summary>
        /// Returns true only when obj is a Connector whose Card is an Audio2Input4OutputCard. A
        /// null obj or another type gives false, and pValue is not consulted.
        /// </summary>
        private bool IfOnAudio2Input4OutputCard(object obj, object pValue)
        {
            var connector = obj as Connector;
            return connector != null && connector.Card is Audio2Input4OutputCard;
        }
    }
}
