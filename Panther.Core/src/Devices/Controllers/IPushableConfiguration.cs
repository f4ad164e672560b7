namespace Panther.Core.Devices.Controllers
{
    /// <summary>
    /// Marks a controller whose push is part of sending the configuration to the unit.
    /// </summary>
    public interface IPushableConfiguration
    {
    }
}
