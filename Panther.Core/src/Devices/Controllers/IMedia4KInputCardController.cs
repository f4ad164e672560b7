/*
 * Operations on a Media4K input card: restart its ethernet, read its settings and internal storage
 * settings, update or put its module operating mode, and put AVIP network settings.
 * UpdateModuleOperationAsync accepts any Card.
 */
using Panther.Core.Model;
using System.Threading.Tasks;

namespace Panther.Core.Devices.Controllers
{
    /// <summary>
    /// Interface for a class that controls the Media4K Input card.
    /// </summary>
    public interface IMedia4KInputCardController : IController
    {
        Task RestartEthernetAsync(Media4KInputCard card);
        Task UpdateModuleOperationAsync(Card card);
        Task GetSettingsAsync(Media4KInputCard card);
        Task GetInternalStorageSettingsAsync(Media4KInputCard card);
        Task UpdateModuleOperatingModeAsync(Media4KInputCard card);
        Task PutModuleOperatingModeAsync(Media4KInputCard card);
        Task PutNetworkSettingsAsync(AvipEthernetSettings networkSettings);
    }

}
