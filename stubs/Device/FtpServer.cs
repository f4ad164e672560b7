// Stand-in for a video-wall processor's FTP service (port 21 on the real unit): the unit's
// storage folder over FTP on loopback, for its user and for anonymous logins.
using System.Net;
using System.Security.Claims;
using FubarDev.FtpServer;
using FubarDev.FtpServer.AccountManagement;
using FubarDev.FtpServer.FileSystem.DotNet;
using Microsoft.Extensions.DependencyInjection;

namespace Device;

public sealed class FtpServer : IAsyncDisposable
{
    private readonly ServiceProvider _services;
    private readonly TaskCompletionSource<int> _started = new(TaskCreationOptions.RunContinuationsAsynchronously);

    public FtpServer(Unit unit, UnitFiles files, IPAddress address, int port)
    {
        var services = new ServiceCollection();
        services.Configure<DotNetFileSystemOptions>(o => o.RootPath = files.RootPath);
        services.Configure<FtpServerOptions>(o =>
        {
            o.ServerAddress = address.ToString();
            o.Port = port;
        });
        services.AddFtpServer(builder => builder.UseDotNetFileSystem());
        services.AddSingleton<IMembershipProvider>(new UnitMembershipProvider(unit));
        _services = services.BuildServiceProvider();
        _services.GetRequiredService<IFtpServer>().ListenerStarted += (_, e) => _started.TrySetResult(e.Port);
    }

    /// <summary>Starts listening; gives the port (useful when started on port 0).</summary>
    public async Task<int> StartAsync()
    {
        await _services.GetRequiredService<IFtpServerHost>().StartAsync(CancellationToken.None);
        return Port = await _started.Task;
    }

    public int Port { get; private set; }

    public async ValueTask DisposeAsync()
    {
        await _services.GetRequiredService<IFtpServerHost>().StopAsync(CancellationToken.None);
        await _services.DisposeAsync();
    }

    /// <summary>The unit's one user, with its password, and anonymous logins.</summary>
    private sealed class UnitMembershipProvider(Unit unit) : IMembershipProvider
    {
        public Task<MemberValidationResult> ValidateUserAsync(string username, string password)
        {
            if (username == "anonymous")
            {
                return Task.FromResult(new MemberValidationResult(MemberValidationStatus.Anonymous, AnonymousMembershipProvider.CreateAnonymousPrincipal(password)));
            }

            if (username != unit.Options.User || password != unit.Options.Password)
            {
                return Task.FromResult(new MemberValidationResult(MemberValidationStatus.InvalidLogin));
            }

            var user = new ClaimsPrincipal(new ClaimsIdentity([new Claim(ClaimTypes.Name, username)], "unit"));
            return Task.FromResult(new MemberValidationResult(MemberValidationStatus.AuthenticatedUser, user));
        }
    }
}
