using Panther.Core.Model;
using System.Threading.Tasks;

namespace Panther.Core.Devices.Controllers
{
    /// <summary>
    /// Interface for a class that controls the canvases.
    /// </summary>
    public interface ICanvasController : IController, IPushable, IPullable, IPushableConfiguration
    {
        #region methods

        Task GetAsync();
        Task<Canvas> GetAsync(int number);
        Task PutAsync();
        Task PutAsync(Canvas item);

        #endregion methods
    }
}
