namespace Panther.Core.ViewModels.Settings.CardConfiguration
{
    /// <summary>
    /// Preset encoder profiles; Custom means the settings are user defined.
    /// </summary>
    public enum Encoder100Profiles
    {
        // High Quality
        HighQualty,

        // Balanced
        Balanced,

        // Low Bandwidth
        LowBandwidth,

        // Custom
        Custom,
    }
}
