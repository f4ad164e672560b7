namespace Panther.Core.Devices.Controllers
{
    /// <summary>
    /// Marks a controller whose pull reads the unit's settings (system, time, security, network…):
    /// they are read again when a configuration is loaded while connected, and pushed with the
    /// settings rather than with the configuration.
    /// </summary>
    public interface IPullableSettings
    {
    }
}
