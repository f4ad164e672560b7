/*
 * Five named ratios plus Aspect_Other; Aspect_4_3 is zero, so an unset ratio reads Aspect_4_3.
 */
namespace Panther.Core.Model.Equipment
{
    public enum AspectRatioType
    {
        Aspect_4_3,
        Aspect_16_9,
        Aspect_5_4,
        Aspect_16_10,
        Aspect_15_9,
        Aspect_Other
    }
}
