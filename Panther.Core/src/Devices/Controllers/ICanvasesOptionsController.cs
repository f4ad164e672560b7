using Panther.Core.Model;
using System.Threading.Tasks;

namespace Panther.Core.Devices.Controllers
{
    /// <summary>
    /// Interface for a class that controls the canvas options (colour range) of the product.
    /// </summary>
    public interface ICanvasesOptionsController : IController, IPushable, IPullable, IPushableConfiguration
    {
        #region methods

        Task GetAsync();
        Task PutAsync();

        #endregion methods
    }
}
