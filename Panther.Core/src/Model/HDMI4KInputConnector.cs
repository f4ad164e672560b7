/*
 * HDCP video input for HDMI 4K cards. It matches the 2K input's five colour scales but uses a 4K
 * default equipment name and a default resolution of 3840x2160p30, and seeds its TypeChoice to
 * HDMI.
 */
namespace Panther.Core.Model
{
    /// <summary>
    /// A HDMI Input with HDCP
    /// </summary>
    public class HDMI4KInputConnector : HDCPVideoInputConnector
    {
        public override string DefaultEquipmentName { get; } = "Default 4K 16:9 Source";

        public HDMI4KInputConnector() : base()
        {
            SetValue(HDMI4KTypeChoice.HDMI, nameof(TypeChoice));
        }

        public override ColourScale[] SupportedColourScales { get { return new ColourScale[]
        {
            ColourScale.Auto,
            ColourScale.SDR_YCCL_601,
            ColourScale.SDR_YCCL_709,
            ColourScale.SDR_RGBL_709,
            ColourScale.SDR_RGBF_709,
        }; } }
        /// <summary>
        /// Resolution name string, compared by name elsewhere; for example, Media4KInputConnector
        /// looks up its queue resolution this way.
        /// </summary>
        public override string DefaultResolution { get { return "3840x2160p30"; } }

        public HDMI4KTypeChoice TypeChoice
        {
            set { SetValue(value, nameof(TypeChoice)); }
            get { return (HDMI4KTypeChoice)GetValue(nameof(TypeChoice));}
        }
    }
}
