namespace Panther.Core.Devices.Controllers
{
    /// <summary>
    /// Interface for a class that reads the product's system alerts before a pull.
    /// </summary>
    public interface ISystemAlertsController : IController, IPullable
    {
    }
}
