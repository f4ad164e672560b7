using Panther.Core.Helpers;

namespace Panther.Core.Model;

/// <summary>
/// Sampling rates, not in numeric order; At48000HZ is the zero value.
/// </summary>
public enum Encoder100AudioSamplingRate
{
    At48000HZ,
    At32000HZ,
    At44100HZ
}
