using System.Threading.Tasks;

namespace Panther.Core.Devices.Controllers
{
    /// <summary>
    /// Interface for the class that can have its configuration pulled from the product.
    /// </summary>
    public interface IPullable
    {
        #region properties

        /// <summary>
        /// Rank of this controller in the pull sequence; controllers are pulled by this order.
        /// </summary>
        int PullOrder { get; }

        #endregion properties

        #region methods

        /// <summary>
        /// Task that is carried out before the controller pulls the product configuration.
        /// </summary>
        /// <returns></returns>
        Task BeforePullAsync();
        /// <summary>
        /// Pulls the configuration; runs between BeforePullAsync and AfterPullAsync.
        /// </summary>
        Task PullAsync();

        /// <summary>
        /// Task that is carried out after the controller pulls the product configuration.
        /// </summary>
        /// <returns></returns>
        Task AfterPullAsync();
        /// <summary>
        /// Runs after the pulled values have been accepted.
        /// </summary>
        Task AfterPullAcceptAsync();

        #endregion methods
    }
}
