/*
 * API message processor bound to a connection, started and stopped asynchronously. It takes
 * incoming lines through ProcessLine, accepts registered message handlers, and sends messages with
 * a retry count.
 */
using Panther.Core.Messaging.Handlers;
using Panther.Core.Messaging.Messages;
using Panther.Core.Networking;
using System.Threading;
using System.Threading.Tasks;

namespace Panther.Core.Messaging
{
    /// <summary>
    /// Interface for an API message processor.
    /// </summary>
    public interface IMessageProcessor
    {
        string Name { get; }

        int NumberOfSendRetries { get; }

        IConnection Connection { get; set; }
        CachedMessageHandler CachedMessageHandler { get; set; }

        Task StopAsync();
        Task StartAsync();

        void ProcessLine(string line);

        void RegisterMessageHandler(IMessageHandler messageHandler);

        /// <summary>
        /// waitForResponse defaults to true; the overload that takes a CancellationToken lets
        /// callers abandon the send.
        /// </summary>
        Task<IMessage> SendAsync(IMessage message, bool waitForResponse = true);
        Task<IMessage> SendAsync(IMessage message, CancellationToken ct, bool waitForResponse = true);

        void LogSnapshotUploadMessage(string message);
    }
}
