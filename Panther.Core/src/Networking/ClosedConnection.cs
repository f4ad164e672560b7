namespace Panther.Core.Networking
{
    /// <summary>
    /// The device's connection before a host is chosen: it stays Closed (connecting to it leaves it closed), so
    /// what reads the connection's state before the first connect finds it closed.
    /// </summary>
    public class ClosedConnection : ConnectionBase
    {
        public override Task ConnectAsync() => Task.CompletedTask;

        public override Task DisconnectAsync() => Task.CompletedTask;

        public override Task<string> ReadLineAsync(CancellationToken ct, string delimiter = "\r\n") => throw new ConnectionException(ConnectionError.General);

        public override Task WriteLineAsync(string line, CancellationToken ct, string delimiter = "\r\n") => throw new ConnectionException(ConnectionError.General);

        public override Task ClearBuffers() => Task.CompletedTask;
    }
}
