using Panther.Core.Model;
using System.Threading.Tasks;

namespace Panther.Core.Devices.Controllers
{
    /// <summary>
    /// Interface for a class that controls the layouts of the canvases.
    /// </summary>
    public interface ILayoutController : IController, IPushable, IPullable, IPushableConfiguration
    {
        #region methods

        Task GetAsync();
        Task<Layout> GetAsync(int number);
        Task PutAsync();
        Task PutAsync(Layout item);
        void PullFixLayouts();

        #endregion methods
    }
}
