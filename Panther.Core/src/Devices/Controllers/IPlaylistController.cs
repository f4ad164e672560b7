/*
 * Edits playlists: list, insert, move, edit, remove and clear items of a Playlist by index, and
 * save or remove a whole playlist. It can also clear saved playlists, while PutAsync and the push
 * and pull contracts carry playlist configuration to the product.
 */
using Panther.Core.Messaging.Messages;
using Panther.Core.Model;
using Panther.Core.Model.Playlists;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Panther.Core.Devices.Controllers
{
    /// <summary>
    /// Interface for the class that manages playlists.
    /// </summary>
    public interface IPlaylistController : IController, IPushable, IPullable, IPushableConfiguration
    {
        #region methods

        Task PutAsync(bool autoAccept = false);

        Task<List<IActiveQueueItem>> GetItemsAsync(Playlist playlist);

        Task RemoveItemAtAsync(Playlist playlist, int removeIndex);

        Task InsertItemAtAsync(Playlist playlist, IActiveQueueItem item, int insertIndex);

        Task MoveItemAsync(Playlist playlist, int fromIndex, int toIndex);

        Task EditItemAsync(Playlist playlist, IActiveQueueItem item);

        Task ClearItemsAsync(Playlist playlist);

        Task RemoveAsync(Playlist playlist);

        Task SaveAsync(Playlist playlist);

        Task ClearSavedAsync();

        #endregion methods
    }
}
