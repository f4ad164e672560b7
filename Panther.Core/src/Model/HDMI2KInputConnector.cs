/*
 * HDCP video input for HDMI 2K cards. It has its own default equipment name, a TypeChoice seeded
 * to HDMI, and five supported colour scales that begin with Auto.
 */
namespace Panther.Core.Model
{
    /// <summary>
    /// A HDMI Input with HDCP
    /// </summary>
    public class HDMI2KInputConnector : HDCPVideoInputConnector
    {
        public override string DefaultEquipmentName { get; } = "Default 16:9 Source";

        public HDMI2KInputConnector() : base()
        {
            SetValue(HDMI2KTypeChoice.HDMI, nameof(TypeChoice));
        }

        /// <summary>
        /// A new array is built on each read, so a caller changing one array does not affect later
        /// reads.
        /// </summary>
        public override ColourScale[] SupportedColourScales { get { return new ColourScale[]
        {
            ColourScale.Auto,
            ColourScale.SDR_YCCL_601,
            ColourScale.SDR_YCCL_709,
            ColourScale.SDR_RGBL_709,
            ColourScale.SDR_RGBF_709,
        }; } }

        public HDMI2KTypeChoice TypeChoice
        {
            set { SetValue(value, nameof(TypeChoice)); }
            get { return (HDMI2KTypeChoice)GetValue(nameof(TypeChoice)); }
        }
    }
}
