namespace Panther.Core.Devices.Controllers
{
    /// <summary>
    /// Interface for a class that reads the product's system messages before a pull.
    /// </summary>
    public interface IMessagesController : IController, IPullable
    {
    }
}
