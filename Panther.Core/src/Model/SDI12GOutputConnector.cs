/*
 * SDI output for 12G cards with a 4K default equipment name. It offers only three colour scales,
 * one SDR 709 plus HLG and HDR10 in 2020, and has no Auto.
 */
namespace Panther.Core.Model
{
    public class SDI12GOutputConnector : SDIOutputConnector
    {
        public override string DefaultEquipmentName { get { return "Default 4K 16:9"; } }

        public override ColourScale[] SupportedColourScales { get { return new ColourScale[]
        {
            ColourScale.SDR_YCCL_709,
            ColourScale.HLG_YCCL_2020,
            ColourScale.HDR10_YCCL_2020,
        }; } }
    }
}
