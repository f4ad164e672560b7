using Panther.Core.Model;
using System.Threading.Tasks;

namespace Panther.Core.Devices.Controllers
{
    /// <summary>
    /// Interface for a class that controls the output maps of the output connectors.
    /// </summary>
    public interface IOutputMapsController : IController, IPushable, IPullable, IPushableConfiguration
    {
        #region methods

        Task GetAsync(OutputMap item, bool fullRead);
        Task PutAsync();
        Task PutAsync(OutputMap item);

        #endregion methods
    }
}
