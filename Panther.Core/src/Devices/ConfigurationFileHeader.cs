namespace Panther.Core.Devices;

/// <summary>
/// What a configuration file records about itself besides the configuration.
/// </summary>
public class ConfigurationFileHeader
{
    /// <summary>
    /// The program version that wrote the file.
    /// </summary>
    public Version SoftwareVersionUsed { get; set; }
}
