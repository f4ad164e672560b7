using Panther.Core.Model;
using System.Threading.Tasks;

namespace Panther.Core.Devices.Controllers
{
    /// <summary>
    /// Interface for a class that controls the windows.
    /// </summary>
    public interface IWindowController : IController, IPushable, IPullable, IPushableConfiguration
    {
        #region methods

        Task GetAsync();
        Task<Window> GetAsync(int number, bool fullRead);
        Task PutAsync();
        Task PutAsync(Window item);

        #endregion methods
    }
}
