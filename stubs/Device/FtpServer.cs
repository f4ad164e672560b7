// Stand-in for a video-wall processor's FTP service (port 21 on the real unit): the unit's
// storage folder over FTP on loopback, for its user and for anonymous logins.
using System.Net;
using System.Security.Claims;
using FubarDev.FtpServer;
using FubarDev.FtpServer.AccountManagement;
using FubarDev.FtpServer.BackgroundTransfer;
using FubarDev.FtpServer.Commands;
using FubarDev.FtpServer.FileSystem;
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
        services.AddSingleton<DotNetFileSystemProvider>();
        services.AddSingleton<IFileSystemClassFactory, AnyCaseFileSystemProvider>();
        services.AddSingleton<IFtpCommandMiddleware, NamesWithoutDotEntries>();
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

    /// <summary>
    /// The unit's storage takes a name in any case, as its card does: a name not found as given is
    /// looked up ignoring case (the program deletes "MONITOR1.EDD" it put as "monitor1.edd").
    /// </summary>
    private sealed class AnyCaseFileSystemProvider(DotNetFileSystemProvider files) : IFileSystemClassFactory
    {
        public async Task<IUnixFileSystem> Create(IAccountInformation accountInformation) => new AnyCaseFileSystem(await files.Create(accountInformation));
    }

    private sealed class AnyCaseFileSystem(IUnixFileSystem files) : IUnixFileSystem
    {
        public bool SupportsAppend => files.SupportsAppend;

        public bool SupportsNonEmptyDirectoryDelete => files.SupportsNonEmptyDirectoryDelete;

        public StringComparer FileSystemEntryComparer => StringComparer.OrdinalIgnoreCase;

        public IUnixDirectoryEntry Root => files.Root;

        public async Task<IUnixFileSystemEntry> GetEntryByNameAsync(IUnixDirectoryEntry directoryEntry, string name, CancellationToken cancellationToken)
        {
            return await files.GetEntryByNameAsync(directoryEntry, name, cancellationToken)
                ?? (await files.GetEntriesAsync(directoryEntry, cancellationToken)).FirstOrDefault(e => FileSystemEntryComparer.Equals(e.Name, name));
        }

        public Task<IReadOnlyList<IUnixFileSystemEntry>> GetEntriesAsync(IUnixDirectoryEntry directoryEntry, CancellationToken cancellationToken) => files.GetEntriesAsync(directoryEntry, cancellationToken);
        public Task<IUnixFileSystemEntry> MoveAsync(IUnixDirectoryEntry parent, IUnixFileSystemEntry source, IUnixDirectoryEntry target, string fileName, CancellationToken cancellationToken) => files.MoveAsync(parent, source, target, fileName, cancellationToken);
        public Task UnlinkAsync(IUnixFileSystemEntry entry, CancellationToken cancellationToken) => files.UnlinkAsync(entry, cancellationToken);
        public Task<IUnixDirectoryEntry> CreateDirectoryAsync(IUnixDirectoryEntry targetDirectory, string directoryName, CancellationToken cancellationToken) => files.CreateDirectoryAsync(targetDirectory, directoryName, cancellationToken);
        public Task<Stream> OpenReadAsync(IUnixFileEntry fileEntry, long startPosition, CancellationToken cancellationToken) => files.OpenReadAsync(fileEntry, startPosition, cancellationToken);
        public Task<IBackgroundTransfer> AppendAsync(IUnixFileEntry fileEntry, long? startPosition, Stream data, CancellationToken cancellationToken) => files.AppendAsync(fileEntry, startPosition, data, cancellationToken);
        public Task<IBackgroundTransfer> CreateAsync(IUnixDirectoryEntry targetDirectory, string fileName, Stream data, CancellationToken cancellationToken) => files.CreateAsync(targetDirectory, fileName, data, cancellationToken);
        public Task<IBackgroundTransfer> ReplaceAsync(IUnixFileEntry fileEntry, Stream data, CancellationToken cancellationToken) => files.ReplaceAsync(fileEntry, data, cancellationToken);
        public Task<IUnixFileSystemEntry> SetMacTimeAsync(IUnixFileSystemEntry entry, DateTimeOffset? modify, DateTimeOffset? access, DateTimeOffset? create, CancellationToken cancellationToken) => files.SetMacTimeAsync(entry, modify, access, create, cancellationToken);
    }

    /// <summary>
    /// NLST gives the names in a folder without "." and "..", as the unit's server does (the FTP
    /// library lists them; the program's client refuses a listing with "..").
    /// </summary>
    private sealed class NamesWithoutDotEntries : IFtpCommandMiddleware
    {
        public Task InvokeAsync(FtpExecutionContext context, FtpCommandExecutionDelegate next)
        {
            if (!context.Command.Name.Equals("NLST", StringComparison.OrdinalIgnoreCase))
            {
                return next(context);
            }

            var folder = context.Command.Argument.Trim().TrimEnd('/');
            var command = new FtpCommand(context.Command.Name, (folder.Length == 0 ? "" : folder + "/") + "[!.]*");
            return next(new FtpExecutionContext(new FtpContext(command, context.ServerCommandWriter, context.Connection), context.CommandHandler, context.CommandAborted));
        }
    }
}
