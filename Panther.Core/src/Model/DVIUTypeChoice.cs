/*
 * Input signal type choices; DVI is zero and so the default.
 */
namespace Panther.Core.Model
{
    public enum DVIUTypeChoice
    {
        DVI,
        RGsB,
        RGBHV,
        YUV,
        CV,
        YC,
    }
}
