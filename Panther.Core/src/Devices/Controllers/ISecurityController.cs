using System.Threading.Tasks;

namespace Panther.Core.Devices.Controllers
{
    /// <summary>
    /// Interface for a class that controls the security settings and the current user.
    /// </summary>
    public interface ISecurityController : IController, IPushable, IPullableSettings, IPullable
    {
        #region methods

        Task GetAsync();
        Task GetSecurityAsync();
        Task GetSecurityDefaultsAsync();
        Task PutAsync();

        #endregion methods
    }
}
