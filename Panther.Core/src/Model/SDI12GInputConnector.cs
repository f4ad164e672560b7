/*
 * SDI input for 12G cards. It uses a 4K default equipment name and default resolution, and its
 * five supported colour scales add HLG and HDR10 in 2020 colour to the SDR ones.
 */
namespace Panther.Core.Model
{
    public class SDI12GInputConnector : SDIInputConnector
    {
        public SDI12GInputConnector() : base()
        {
        }

        public override ColourScale[] SupportedColourScales
        {
            get
            {
                return new ColourScale[]
                {
                    ColourScale.Auto,
                    ColourScale.SDR_YCCL_601,
                    ColourScale.SDR_YCCL_709,
                    ColourScale.HLG_YCCL_2020,
                    ColourScale.HDR10_YCCL_2020,
                };
            }
        }
        public override string DefaultResolution { get { return "3840x2160p60"; } }
        public override string DefaultEquipmentName { get; } = "Default 4K 16:9 Source";
    }
}
