/*
 * A WebSocket connection that also gets and sets a metadata payload string for each filename.
 */
using System.Threading.Tasks;

namespace Panther.Core.Networking
{
    public interface ISignalRConnection : IWebSocketConnection
    {
        Task<string> GetMetadataAsync(string filename);
        Task SetMetadataAsync(string filename, string payload);
    }
}
