using System.Collections.Generic;
using System.Threading.Tasks;

using Panther.Core.Model;


namespace Panther.Core.Services
{
    /// <summary>
    /// Interface for a custom basic API to get EZTV UI links
    /// </summary>
    public interface IEztvServerService
    {
        /// <summary>
        /// Set up base URL for the EZTV server
        /// </summary>
        void Initialise();

        /// <summary>
        /// Get the currently-in-memory list of EZTV channels
        /// </summary>
        List<EztvChannel>? AllEztvChannels { get; }

        /// <summary>
        /// Update the list of EZTV channels from server
        /// </summary>
        /// <returns>If succeeded, true. Otherwise, false.</returns>
        Task<bool> RefreshChannelListAsync();
    }
}
