/*
 * HDMI 4K input connector variant. It defaults the HDCP version to All, reports HDR support, uses
 * 3840x2160p60 as its default resolution, and lists more colour scales, including Auto and 601.
 */
using Panther.Core.Devices;

namespace Panther.Core.Model
{
    public class VPHDMI4KInputConnector : HDMI4KInputConnector
    {
        public VPHDMI4KInputConnector()
            : base()
        {
            // Runs after the base constructor, so this default replaces any HDCPVersion default
            // the base class set.
            SetValue(HDCP_Version.All, nameof(HDCPVersion), Operation.DefaultValue);
        }

        /// <summary>
        /// Adds Auto and SDR_YCCL_601, which the matching output connectors do not list.
        /// </summary>
        public override ColourScale[] SupportedColourScales => [
            ColourScale.Auto,
            ColourScale.SDR_YCCL_601,
            ColourScale.SDR_YCCL_709,
            ColourScale.SDR_RGBL_709,
            ColourScale.SDR_RGBF_709,
            ColourScale.HLG_YCCL_2020,
            ColourScale.HDR10_YCCL_2020,
        ];

        public override bool SupportsHdr => true;

        public override string DefaultResolution => "3840x2160p60";

        public override HDCP_Required HDCPRequired
        {
            get { return (HDCP_Required)GetValue(nameof(HDCPRequired)); }
            set { SetValueNoTrackUndo(value, nameof(HDCPRequired)); }
        }
    }
}
