using System.Threading.Tasks;

namespace Panther.Core.Devices.Controllers
{
    /// <summary>
    /// Interface for a class that controls the outputs sync of the layouts.
    /// </summary>
    public interface ILayoutsSyncController : IController, IPushable, IPullable, IPushableConfiguration
    {
        #region methods

        Task GetAsync();
        Task PutAsync();

        #endregion methods
    }
}
