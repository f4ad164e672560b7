// Stand-in for a video-wall processor's SignalR service (http://UNIT/chat on the real unit):
// the same text lines as the command port, carried by the hub methods, and the snapshots.
using System.Collections.Concurrent;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Channels;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace Device;

/// <summary>
/// The client streams its lines ("line\r\n") to Send; the unit answers through Receive. The first
/// line must be "AT+S.TEST", answered by TestOk, or by ErrorMessage(code, text) when the unit
/// takes no more clients.
/// </summary>
public sealed class ChatHub(Unit unit, UnitFiles files, ChatClients clients) : Hub
{
    // ConnectionError.ConnectionLimitReached in the program.
    private const int ConnectionLimitReached = 6;

    public override Task OnConnectedAsync()
    {
        clients.Open(Context.ConnectionId, unit);
        return Task.CompletedTask;
    }

    public override Task OnDisconnectedAsync(Exception exception)
    {
        clients.Close(Context.ConnectionId, unit);
        return Task.CompletedTask;
    }

    public async Task Send(IAsyncEnumerable<string> stream)
    {
        var client = clients.Get(Context.ConnectionId);
        var pending = new StringBuilder();
        await foreach (var text in stream)
        {
            pending.Append(text);
            int end;
            while ((end = pending.ToString().IndexOf("\r\n", StringComparison.Ordinal)) >= 0)
            {
                var line = pending.ToString(0, end);
                pending.Remove(0, end + 2);
                if (!client.Tested)
                {
                    await TestAsync(client, line);
                }
                else if (line.Length > 0 && !files.IsRestarting)
                {
                    client.Session.Handle(line);
                }
            }
        }
    }

    private async Task TestAsync(ChatClient client, string line)
    {
        if (line != "AT+S.TEST")
        {
            await Clients.Caller.SendAsync("ErrorMessage", 0, "Expected AT+S.TEST");
        }
        else if (clients.Count > unit.Options.MaxSessions)
        {
            await Clients.Caller.SendAsync("ErrorMessage", ConnectionLimitReached, "Too many connections");
        }
        else
        {
            client.Tested = true;
            await Clients.Caller.SendAsync("TestOk");
        }
    }

    /// <summary>Snapshot versions the unit supports.</summary>
    public int[] GetVersions() => [1];

    /// <summary>The unit's state as "path = value" lines, in chunks.</summary>
    public async IAsyncEnumerable<byte[]> GetData([EnumeratorCancellation] CancellationToken ct)
    {
        var lines = new List<string>();
        lock (unit.Lock)
        {
            Dump(unit.State.Root, "", lines);
        }

        var bytes = Encoding.UTF8.GetBytes(string.Join("\r\n", lines) + "\r\n");
        for (var i = 0; i < bytes.Length && !ct.IsCancellationRequested; i += 1024)
        {
            yield return bytes[i..Math.Min(bytes.Length, i + 1024)];
            await Task.Yield();
        }
    }

    /// <summary>
    /// Command lines sent in one transfer: each is carried out as if sent on its own, by the
    /// connection's logged-in user; their replies are not sent back.
    /// </summary>
    public async Task SetData(IAsyncEnumerable<byte[]> stream)
    {
        var client = clients.Get(Context.ConnectionId);
        var bytes = new List<byte>();
        await foreach (var chunk in stream)
        {
            bytes.AddRange(chunk);
        }

        if (client.Session.User == null)
        {
            return;
        }

        var session = unit.Open(_ => { });
        try
        {
            session.Handle($"login(\"{unit.Options.User}\",\"{unit.Options.Password}\")");
            foreach (var line in Encoding.UTF8.GetString(bytes.ToArray()).Split("\r\n", StringSplitOptions.RemoveEmptyEntries))
            {
                session.Handle(line);
            }
        }
        finally
        {
            unit.Close(session);
        }
    }

    /// <summary>A metadata file kept on the unit; null when there is none.</summary>
    public async Task<string> GetAsync(string filename)
    {
        var path = files.MetadataPath(filename);
        return File.Exists(path) ? await File.ReadAllTextAsync(path) : null;
    }

    public async Task<string> SetAsync(string filename, string payload)
    {
        var path = files.MetadataPath(filename);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        await File.WriteAllTextAsync(path, payload);
        return payload;
    }

    private static void Dump(Node node, string path, List<string> lines)
    {
        foreach (var child in node.Children)
        {
            var childPath = path.Length == 0 ? child.Name : path + "." + child.Name;
            if (child.IsLeaf)
            {
                lines.Add($"{childPath} = {child.Value}");
            }
            else
            {
                Dump(child, childPath, lines);
            }
        }
    }
}

public sealed class ChatClient
{
    public LineSession Session { get; set; }

    public bool Tested { get; set; }
}

/// <summary>
/// The hub's clients, each with its session of the unit; what the unit sends a session goes
/// out in order through Receive.
/// </summary>
public sealed class ChatClients(IHubContext<ChatHub> hub)
{
    private readonly ConcurrentDictionary<string, ChatClient> _clients = new();

    public int Count => _clients.Count;

    public ChatClient Get(string connectionId) => _clients[connectionId];

    public void Open(string connectionId, Unit unit)
    {
        var outgoing = Channel.CreateUnbounded<string>();
        _clients[connectionId] = new ChatClient { Session = unit.Open(line => outgoing.Writer.TryWrite(line + "\r\n")) };
        _ = Task.Run(async () =>
        {
            await foreach (var line in outgoing.Reader.ReadAllAsync())
            {
                await hub.Clients.Client(connectionId).SendAsync("Receive", line);
            }
        });
    }

    public void Close(string connectionId, Unit unit)
    {
        if (_clients.TryRemove(connectionId, out var client))
        {
            unit.Close(client.Session);
        }
    }
}

/// <summary>The web server carrying the hub at /chat.</summary>
public sealed class ChatServer : IAsyncDisposable
{
    private readonly WebApplication _app;

    public ChatServer(Unit unit, UnitFiles files, IPAddress address, int port)
    {
        var builder = WebApplication.CreateSlimBuilder();
        builder.Logging.ClearProviders();
        builder.WebHost.UseKestrel(o => o.Listen(address, port));
        builder.Services.AddSignalR();
        builder.Services.AddSingleton(unit);
        builder.Services.AddSingleton(files);
        builder.Services.AddSingleton<ChatClients>();
        // Stopping is the owner's business: the server does not take Ctrl+C or SIGTERM.
        builder.Services.AddSingleton<IHostLifetime, OwnerLifetime>();
        _app = builder.Build();
        _app.MapHub<ChatHub>("/chat");
    }

    /// <summary>The port listened on (useful when started on port 0).</summary>
    public int Port { get; private set; }

    public async Task StartAsync()
    {
        await _app.StartAsync();
        var address = _app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First();
        Port = new Uri(address).Port;
    }

    public async ValueTask DisposeAsync()
    {
        await _app.StopAsync();
        await _app.DisposeAsync();
    }

    private sealed class OwnerLifetime : IHostLifetime
    {
        public Task WaitForStartAsync(CancellationToken cancellationToken) => Task.CompletedTask;

        public Task StopAsync(CancellationToken cancellationToken) => Task.CompletedTask;
    }
}
