/*
 * Adds host and secure flag; the port constant includes a leading colon, like the Ethernet one.
 */
namespace Panther.Core.Networking
{
    public interface IWebSocketConnection : IConnection
    {
        public const string WebSocketConnectionPortID = ":80";

        string Host { get; set; }
        bool IsSecureConnection { get; set; }
    }
}
