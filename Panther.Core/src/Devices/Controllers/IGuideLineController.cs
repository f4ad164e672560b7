using Panther.Core.Model;
using System.Threading.Tasks;

namespace Panther.Core.Devices.Controllers
{
    /// <summary>
    /// Interface for a class that controls the guide lines of the canvases.
    /// </summary>
    public interface IGuideLineController : IController, IPushable, IPullable, IPushableConfiguration
    {
        #region methods

        Task GetAsync();
        Task<GuideLine> GetAsync(int number);
        Task PutAsync();
        Task PutAsync(GuideLine item);

        #endregion methods
    }
}
