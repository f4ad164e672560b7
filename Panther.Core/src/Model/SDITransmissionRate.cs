/*
 * Flag set of SDI rates with cumulative ranges: ToHD is 1|2 = 3, ToThreeG is 7, and ToTwelveG is
 * 7|8|16 = 31, which covers every single rate.
 */
using System;

namespace Panther.Core.Model
{
    [Flags]
    public enum SDITransmissionRate
    {
        SD = 1 << 0,
        HD = 1 << 1,
        ThreeG = 1 << 2,
        SixG = 1 << 3,
        TwelveG = 1 << 4,
        ToHD = SD | HD,
        ToThreeG = ToHD | ThreeG,
        ToTwelveG = ToThreeG | SixG | TwelveG
    }
}
