/*
 * HDMI 4K input connector that defaults to 3840x2160p60, enables all HDCP versions and starts both
 * window-quality values at 4096.
 */
namespace Panther.Core.Model
{
    public class VWP2HDMI4KInputConnector : HDMI4KInputConnector
    {
        public VWP2HDMI4KInputConnector()
        {
            this.SetValue(HDCP_Version.All, nameof(HDCP_Version));
            DesiredWindowQuality = 4096; // 03/10/2016 Set DesiredWindowQuality to 4K (userstory#323496 requirement).
            BestWindowQuality = 4096; // 03/10/2016 Set BestWindowQuality to 4K (userstory#323496 requirement).
        }

        public override string DefaultResolution { get { return "3840x2160p60"; } }
        /// <summary>
        /// Writes go through SetValueNoTrackUndo rather than SetValue, so HDCPRequired changes
        /// bypass the undo tracking that SetValue uses.
        /// </summary>
        public override HDCP_Required HDCPRequired { get { return (HDCP_Required)GetValue(); } set { SetValueNoTrackUndo(value); } }
    }
}
