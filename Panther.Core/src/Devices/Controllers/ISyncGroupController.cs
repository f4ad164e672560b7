using System.Collections.Generic;
using System.Threading.Tasks;
using Panther.Core.Model;
using Panther.Core.Model.Playlists;

namespace Panther.Core.Devices.Controllers
{
    /// <summary>
    /// Interface for the class that manages sync groups.
    /// </summary>
    public interface ISyncGroupController : IController
    {
        #region methods

        /// <summary>
        /// Creates a sync group on the product. (The Media 4K only supports one).
        /// </summary>
        /// <param name="card"></param>
        /// <param name="syncGroupName"></param>
        Task CreateSyncGroupAsync(Card card, string syncGroupName);

        /// <summary>
        /// Returns the items in the sync group.
        /// </summary>
        /// <param name="card"></param>
        /// <param name="syncGroupName"></param>
        /// <returns></returns>
        Task<List<IActiveQueueItem>> ListItemsAsync(Card card, string syncGroupName);

        /// <summary>
        /// Replaces an item in the sync group.
        /// </summary>
        /// <param name="card"></param>
        /// <param name="syncListName"></param>
        /// <param name="item"></param>
        /// <param name="insertIndex"></param>
        Task ReplaceItemAtAsync(Card card, string syncListName, IActiveQueueItem item, int insertIndex);

        /// <summary>
        /// Removes an item from the sync group.
        /// </summary>
        /// <param name="card"></param>
        /// <param name="syncGroupName"></param>
        /// <param name="indexToRemove"></param>
        Task RemoveSyncGroupItemAtAsync(Card card, string syncGroupName, int indexToRemove);

        /// <summary>
        /// Swaps two items in the sync group.
        /// </summary>
        /// <param name="card"></param>
        /// <param name="syncGroupName"></param>
        /// <param name="firstItem"></param>
        /// <param name="secondItem"></param>
        Task SwapSyncGroupItemsAsync(Card card, string syncGroupName, int firstItem, int secondItem);

        #endregion methods
    }
}
