/*
 * Adds host and port; the ConnectionPortID constant includes a leading colon.
 */
namespace Panther.Core.Networking
{
    public interface IEthernetConnection : IConnection
    {
        public const string ConnectionPortID = ":10001";

        string Host { get; set; }
        int Port { get; set; }
    }
}
