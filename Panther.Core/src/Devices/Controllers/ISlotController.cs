/*
 * Slot controller that pushes a single connector, updates a slot, fetches data for a card and
 * reboots a card's module, on top of the push and pull contracts.
 */
using Panther.Core.Model;
using System.Threading.Tasks;

namespace Panther.Core.Devices.Controllers
{
    /// <summary>
    /// Interface for a slot controller.
    /// </summary>
    public interface ISlotController : IController, IPushable, IPullable, IPushableConfiguration
    {
        #region methods

        Task PushConnectorAsync(Connector connector);

        Task UpdateAsync(Slot slot);

        Task GetCardDataForCardAsync(Card card);

        Task RebootModule(Card card);

        #endregion methods
    }

}
