using Panther.Core.Model;
using System.Threading.Tasks;

namespace Panther.Core.Devices.Controllers
{
    /// <summary>
    /// Interface for a class that controls the test pattern generators.
    /// </summary>
    public interface ITPGController : IController, IPushable, IPullable, IPushableConfiguration
    {
        #region methods

        Task GetAsync();
        Task<TPG> GetAsync(int number, bool fullRead);
        Task PutAsync(bool autoAccept = false);
        Task PutAsync(TPG item, bool autoAccept = false);

        #endregion methods
    }
}
