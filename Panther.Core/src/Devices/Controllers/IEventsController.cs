using System.Threading.Tasks;

namespace Panther.Core.Devices.Controllers
{
    /// <summary>
    /// Interface for an event subscription controller.
    /// </summary>
    public interface IEventsController : IController
    {
        #region methods

        /// <summary>
        /// Starts receiving device events of the named category.
        /// </summary>
        Task SubscribeToEventCategoryAsync(string category);
        /// <summary>
        /// Stops receiving device events of the named category.
        /// </summary>
        Task UnsubscribeToEventCategoryAsync(string category);

        #endregion methods
    }
}
