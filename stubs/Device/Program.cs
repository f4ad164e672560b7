// Stand-in for a VPS10/VPS7 video-wall processor (the real unit cannot be had):
// dotnet run --project stubs/Device -- --port 10001 [--model VPS10|VPS7] [--password X] [--media-slot N]
//   [--discovery-port 10001] [--chat-port 80] [--ftp-port 21] [--storage FOLDER]
using System.Net;
using Device;

var options = new UnitOptions();
var port = 10001;
var discoveryPort = 10001;
var chatPort = 80;
var ftpPort = 21;
var storage = Path.Combine(Path.GetTempPath(), "device-stand-in");
for (var i = 0; i + 1 < args.Length; i += 2)
{
    switch (args[i])
    {
        case "--port":
            port = int.Parse(args[i + 1]);
            break;
        case "--model":
            options.Model = args[i + 1];
            break;
        case "--password":
            options.Password = args[i + 1];
            break;
        case "--media-slot":
            options.MediaSlot = int.Parse(args[i + 1]);
            break;
        case "--discovery-port":
            discoveryPort = int.Parse(args[i + 1]);
            break;
        case "--chat-port":
            chatPort = int.Parse(args[i + 1]);
            break;
        case "--ftp-port":
            ftpPort = int.Parse(args[i + 1]);
            break;
        case "--storage":
            storage = args[i + 1];
            break;
        default:
            Console.Error.WriteLine($"Unknown option {args[i]}");
            return 1;
    }
}

var unit = new Unit(options);
using var server = new TcpLineServer(unit, IPAddress.Loopback, port);
server.Start();
Console.WriteLine($"{options.Model} stand-in listening on 127.0.0.1:{server.Port} (user {options.User}). Ctrl+C stops it.");

// Discovery listens on every address, so the program's broadcast reaches it.
var files = new UnitFiles(unit, storage);
using var discovery = new DiscoveryResponder(unit, files, IPAddress.Any, discoveryPort, server.Port);
discovery.Start();
await using var chat = new ChatServer(unit, files, IPAddress.Loopback, chatPort);
await chat.StartAsync();
await using var ftp = new FtpServer(unit, files, IPAddress.Loopback, ftpPort);
await ftp.StartAsync();
Console.WriteLine($"Discovery on UDP {discovery.Port}, SignalR at http://127.0.0.1:{chat.Port}/chat, FTP on 127.0.0.1:{ftp.Port} over {files.RootPath}.");

var stopped = new TaskCompletionSource();
Console.CancelKeyPress += (_, e) =>
{
    e.Cancel = true;
    stopped.TrySetResult();
};
await stopped.Task;
return 0;
