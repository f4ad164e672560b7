using Panther.Core.Model.Markers;
using System.Threading.Tasks;

namespace Panther.Core.Devices.Controllers
{
    /// <summary>
    /// Interface for a class that controls the markers of the canvases.
    /// </summary>
    public interface IMarkerController : IController, IPushable, IPullable, IPushableConfiguration
    {
        #region methods

        Task GetAsync();
        Task<Marker> GetAsync(int number);
        Task PutAsync();
        Task PutAsync(Marker item);

        #endregion methods
    }
}
