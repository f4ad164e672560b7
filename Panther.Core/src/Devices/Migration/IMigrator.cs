namespace Panther.Core.Devices.Migration;

/// <summary>
/// A change older configurations need: Analyze tells whether the configuration needs it, Apply
/// makes it.
/// </summary>
public interface IMigrator
{
    bool Analyze(DeviceConfiguration configuration);

    void Apply(DeviceConfiguration configuration);
}
