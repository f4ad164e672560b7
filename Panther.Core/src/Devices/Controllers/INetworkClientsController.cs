using System.Threading.Tasks;

namespace Panther.Core.Devices.Controllers
{
    /// <summary>
    /// Interface for a class that controls the network client (FTP) settings.
    /// </summary>
    public interface INetworkClientsController : IController, IPushable, IPullableSettings, IPullable
    {
        #region methods

        Task PutAsync();

        #endregion methods
    }
}
