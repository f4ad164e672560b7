/*
 * HDMI 4K output connector variant that limits HDCP downstream to two modes and lists five colour
 * scales. Its HDCPActive value is stored through SetValueNoTrackUndo.
 */
using Panther.Core.Devices;

namespace Panther.Core.Model
{
    public class VPHDMI4KOutputConnector : HDMI4KOutputConnector, IVPHDMI4KOutputConnector
    {
        /// <summary>
        /// Only these two downstream modes are offered, the same pair as the 2K variant.
        /// </summary>
        public override HDCP_Downstream[] SupportedHDCP_Downstream => [
            HDCP_Downstream.HoldOn,
            HDCP_Downstream.KeepOff
        ];

        public override ColourScale[] SupportedColourScales => [
            ColourScale.SDR_YCCL_709,
            ColourScale.SDR_RGBL_709,
            ColourScale.SDR_RGBF_709,
            ColourScale.HLG_YCCL_2020,
            ColourScale.HDR10_YCCL_2020
        ];

        public override HDCP_Active HDCPActive
        {
            get { return (HDCP_Active)GetValue(nameof(HDCPActive)); }
            set { SetValueNoTrackUndo(value, nameof(HDCPActive)); }
        }
    }
}
