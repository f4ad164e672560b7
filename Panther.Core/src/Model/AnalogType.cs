/*
 * Analog signal types CVYC, RGBHV, RGBs, RGsB and YUV, valued 0 to 4.
 */
namespace Panther.Core.Model
{
    public enum AnalogType
    {
        CVYC,
        RGBHV,
        RGBs,
        RGsB,
        YUV
    }
}
