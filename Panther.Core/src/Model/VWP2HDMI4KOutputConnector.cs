/*
 * HDMI 4K output connector limited to two downstream HDCP choices, with HDCPActive written through
 * SetValueNoTrackUndo.
 */
namespace Panther.Core.Model
{
    public class VWP2HDMI4KOutputConnector : HDMI4KOutputConnector
    {
        public override HDCP_Downstream[] SupportedHDCP_Downstream { get { return new HDCP_Downstream[] { HDCP_Downstream.HoldOn, HDCP_Downstream.KeepOff }; } }
        public override HDCP_Active HDCPActive { get => (HDCP_Active)GetValue(); set => SetValueNoTrackUndo(value); }
    }
}
