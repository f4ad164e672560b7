using Panther.Core.Model;
using System.Threading.Tasks;

namespace Panther.Core.Devices.Controllers
{
    /// <summary>
    /// Interface for a class that controls the input maps of the input connectors.
    /// </summary>
    public interface IInputMapsController : IController, IPushable, IPullable, IPushableConfiguration
    {
        #region methods

        Task GetAsync(InputMap item, bool fullRead);
        Task PutAsync();
        Task PutAsync(InputMap item);

        #endregion methods
    }
}
