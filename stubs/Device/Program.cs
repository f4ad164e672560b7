// Stand-in for a VPS10/VPS7 video-wall processor (the real unit cannot be had):
// dotnet run --project stubs/Device -- --port 10001 [--model VPS10|VPS7] [--password X]
using System.Net;
using Device;

var options = new UnitOptions();
var port = 10001;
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
        default:
            Console.Error.WriteLine($"Unknown option {args[i]}");
            return 1;
    }
}

var unit = new Unit(options);
using var server = new TcpLineServer(unit, IPAddress.Loopback, port);
server.Start();
Console.WriteLine($"{options.Model} stand-in listening on 127.0.0.1:{server.Port} (user {options.User}). Ctrl+C stops it.");

var stopped = new TaskCompletionSource();
Console.CancelKeyPress += (_, e) =>
{
    e.Cancel = true;
    stopped.TrySetResult();
};
await stopped.Task;
return 0;
