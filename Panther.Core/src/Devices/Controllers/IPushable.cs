using System.Threading.Tasks;

namespace Panther.Core.Devices.Controllers
{
    /// <summary>
    /// Interface for the class that can have its configuration pushed to the product.
    /// </summary>
    public interface IPushable
    {
        #region properties

        /// <summary>
        /// Rank of this controller in the push sequence; controllers are pushed by this order.
        /// </summary>
        int PushOrder { get; }

        #endregion properties

        #region methods

        /// <summary>
        /// Task that is carried out before the controller pushes the product configuration.
        /// </summary>
        /// <returns></returns>
        Task BeforePushAsync();
        /// <summary>
        /// Pushes the configuration; runs between BeforePushAsync and AfterPushAsync.
        /// </summary>
        Task PushAsync();

        /// <summary>
        /// Task that is carried out after the controller pushes the product configuration.
        /// </summary>
        /// <returns></returns>
        Task AfterPushAsync();
        /// <summary>
        /// Runs after the pushed values have been accepted.
        /// </summary>
        Task AfterPushAccept();

        #endregion methods
    }
}
