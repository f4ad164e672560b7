/*
 * Manages the play queue of a Media4K input connector. It can read and edit the queue's items by
 * index, control playback with play, stop, pause, next and previous, and load a Playlist. Every
 * call names the connector whose queue it acts on.
 */
using Panther.Core.Model;
using Panther.Core.Model.Playlists;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Panther.Core.Devices.Controllers
{
    /// <summary>
    /// Interface for the class that manages a play queue. 
    /// </summary>
    public interface IPlayQueueController : IController
    {
        Task UpdatePropertiesAsync(Media4KInputConnector connector);

        Task<List<IActiveQueueItem>> GetItemsAsync(Media4KInputConnector connector);
        /// <summary>
        /// insertIndex gives the queue position for the new item; moves and removals also address
        /// items by integer index.
        /// </summary>
        Task AddItemAsync(Media4KInputConnector connector, IActiveQueueItem item, int insertIndex);
        Task MoveItemAsync(Media4KInputConnector connector, int fromIndex, int toIndex);
        Task RemoveItemAtAsync(Media4KInputConnector connector, int removeIndex);
        Task EditItemAsync(Media4KInputConnector connector, IActiveQueueItem item);
        Task ClearAsync(Media4KInputConnector connector);

        Task PlayAsync(Media4KInputConnector connector);
        Task StopAsync(Media4KInputConnector connector);
        Task PauseAsync(Media4KInputConnector connector);
        Task NextAsync(Media4KInputConnector connector);
        Task PreviousAsync(Media4KInputConnector connector);
        /// <summary>
        /// Here the connector argument is named channel, but it has the same Media4KInputConnector
        /// type.
        /// </summary>
        Task LoadPlaylistAsync(Playlist playlist, Media4KInputConnector channel);
    }

}
