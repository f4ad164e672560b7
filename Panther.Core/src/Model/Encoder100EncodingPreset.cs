namespace Panther.Core.Model
{
    /// <summary>
    /// Encoder preset choice; BetterSpeed is the zero value, BetterQuality the other.
    /// </summary>
    public enum Encoder100EncodingPreset
    {
        BetterSpeed,
        BetterQuality
    }
}
