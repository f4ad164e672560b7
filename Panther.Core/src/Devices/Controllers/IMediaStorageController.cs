/*
 * File operations on a card's media storage: copy, move, rename, delete, create folders and list
 * directories. Each call names a card plus a provider path within it.
 */
using Panther.Core.Model;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Panther.Core.Devices.Controllers
{
    /// <summary>
    /// Interface for the class that provides highlevel access for the API media storage menu.
    /// </summary>
    public interface IMediaStorageController : IController
    {
        #region properties

        /// <summary>
        /// Two separate timeout values are exposed, one for long operations and one for short
        /// operations.
        /// </summary>
        int LongOperationTimeout { get; }
        int ShortOperationTimeout { get; }

        #endregion properties

        #region methods

        Task CopyItem(Card card, string providerPath, string source, string destination);
        Task MoveItem(Card card, string providerPath, string source, string destination);
        Task RenameItem(Card card, string providerPath, string path, string sourceName, string destinationName);
        Task DeleteItem(Card card, string providerPath, string itemPath);
        Task CreateDirectory(Card card, string providerPath, string folderPath);
        /// <summary>
        /// Listing takes an integer mask, an offset and a count for paging, and the token can
        /// cancel it.
        /// </summary>
        Task<IList<string>> ListDirectoriesAsync(Card card, string providerPath, string path, int mask, int offset, int count, CancellationToken ct);

        #endregion methods
    }
}
