using System.Threading.Tasks;

namespace Panther.Core.Devices.Controllers
{
    /// <summary>
    /// Interface for front panel (to be renamed button profiles) setup controllers
    /// </summary>
    public interface IFrontPanelController : IController, IPushable, IPullableSettings, IPullable, IPushableConfiguration
    {
        Task Save();

        /// <summary>
        /// When autoAccept is true, the changes are accepted once the put completes.
        /// </summary>
        Task PutAsync(bool autoAccept = false);
    }
}
