/*
 * Maps SDI transmission-rate flags to the resolution names each rate carries. Each group is
 * yielded only when its flag is set, so combined flags give the union of those groups, in SD, HD,
 * ThreeG, SixG, TwelveG order.
 */
using System.Collections.Generic;

namespace Panther.Core.Model;

public class SDIResolutions
{
    /// <summary>
    /// Names are produced lazily as the caller enumerates. Each flag is tested on its own: for
    /// example, HD | ThreeG yields the 16 HD names and then 1920x1080p50, p59.94 and p60, 19 names
    /// in all. No name appears in two groups, so none repeats.
    /// </summary>
    public static IEnumerable<string> CreateResolutions(SDITransmissionRate tr)
    {
        if (tr.HasFlag(SDITransmissionRate.SD))
        {
            yield return "720x480i59.94";
            yield return "720x487i59.94";
            yield return "720x576i50";
        }
        if (tr.HasFlag(SDITransmissionRate.HD))
        {
            yield return "1280x720p23.98";
            yield return "1280x720p24";
            yield return "1280x720p25";
            yield return "1280x720p29.97";
            yield return "1280x720p30";
            yield return "1280x720p50";
            yield return "1280x720p59.94";
            yield return "1280x720p60";

            yield return "1920x1080i50";
            yield return "1920x1080i59.94";
            yield return "1920x1080i60";
            yield return "1920x1080p23.98";
            yield return "1920x1080p24";
            yield return "1920x1080p25";
            yield return "1920x1080p29.97";
            yield return "1920x1080p30";
        }
        if (tr.HasFlag(SDITransmissionRate.ThreeG))
        {
            yield return "1920x1080p50";
            yield return "1920x1080p59.94";
            yield return "1920x1080p60";
        }
        if (tr.HasFlag(SDITransmissionRate.SixG))
        {
            yield return "3840x2160p23.98";
            yield return "3840x2160p24";
            yield return "3840x2160p25";
            yield return "3840x2160p29.97";
            yield return "3840x2160p30";
        }
        if (tr.HasFlag(SDITransmissionRate.TwelveG))
        {
            yield return "3840x2160p50";
            yield return "3840x2160p59.94";
            yield return "3840x2160p60";
        }
    }
}
