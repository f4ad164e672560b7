using System.Threading.Tasks;

namespace Panther.Core.Devices.Controllers
{
    /// <summary>
    /// Interface for a class that controls the system services (SNMP) settings.
    /// </summary>
    public interface ISystemServicesController : IController, IPushable, IPullableSettings, IPullable
    {
        #region methods

        Task PutAsync();

        #endregion methods
    }
}
