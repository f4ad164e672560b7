// Stand-in for a video-wall processor's command port (TCP 10001 on the real unit): CRLF text
// lines over TCP, each client with its own session of the unit.
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Device;

public sealed class TcpLineServer : IDisposable
{
    private readonly Unit _unit;
    private readonly TcpListener _listener;
    private readonly CancellationTokenSource _stop = new();

    public TcpLineServer(Unit unit, IPAddress address, int port)
    {
        _unit = unit;
        _listener = new TcpListener(address, port);
    }

    /// <summary>The port listened on (useful when started on port 0).</summary>
    public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

    public void Start()
    {
        _listener.Start();
        _ = AcceptAsync();
    }

    private async Task AcceptAsync()
    {
        while (!_stop.IsCancellationRequested)
        {
            TcpClient client;
            try
            {
                client = await _listener.AcceptTcpClientAsync(_stop.Token);
            }
            catch (Exception) when (_stop.IsCancellationRequested)
            {
                return;
            }

            _ = ServeAsync(client);
        }
    }

    private async Task ServeAsync(TcpClient client)
    {
        using (client)
        {
            // Each line goes out as it is written (no Nagle wait for the client's delayed ACK between a reply's lines).
            client.NoDelay = true;
            var stream = client.GetStream();
            var writeLock = new object();
            var session = _unit.Open(line =>
            {
                var bytes = Encoding.UTF8.GetBytes(line + "\r\n");
                lock (writeLock)
                {
                    try
                    {
                        stream.Write(bytes);
                    }
                    catch (Exception)
                    {
                        // The client has gone.
                    }
                }
            });

            try
            {
                using var reader = new StreamReader(stream, new UTF8Encoding(false));
                while (!_stop.IsCancellationRequested && await reader.ReadLineAsync(_stop.Token) is { } line)
                {
                    if (line.Length > 0)
                    {
                        session.Handle(line);
                    }
                }
            }
            catch (Exception)
            {
                // Connection closed or server stopped.
            }
            finally
            {
                _unit.Close(session);
            }
        }
    }

    public void Dispose()
    {
        _stop.Cancel();
        _listener.Stop();
    }
}
