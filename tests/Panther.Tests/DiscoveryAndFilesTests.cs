/*
 * Discovery, connection and file-transfer code from the program runs here against in-process
 * servers that play one Unit, all on loopback. Each server binds port 0, so the OS picks a free
 * port and the code reads the real one back from Port. The constructor starts the TCP line server
 * before the discovery responder, because the responder is handed the line server's port; the FTP
 * server starts in InitializeAsync, since a constructor cannot await. Tests that need the program
 * call StartProgram, which rebuilds the container and points the Ethernet connection and FTP
 * client at those ports. DisposeAsync stops discovery and the servers before deleting the
 * temporary folder.
 */
using System.Net;
using Device;
using MvvmCross;
using Panther.Core;
using Panther.Core.Contexts.DeviceStates;
using Panther.Core.DeviceDiscovery;
using Panther.Core.Devices.Variants;
using Panther.Core.Networking;
using Panther.Core.Providers;
using Panther.Core.Services;
using Panther.Core.ViewModels.Dialogs;
using Panther.WPF.Networking;
using Xunit;
using static Panther.Tests.TestProgram;

namespace Panther.Tests
{
    /// <summary>
    /// Finding units (the discovery manager the DeviceDiscoveryService hands out), the SignalR
    /// connection and the FTP transfers, through the program's classes, against the stand-in unit
    /// on loopback. Discovery is sent to the stand-in's loopback address and port, not broadcast.
    /// The serial connection is tried on a port that is not there.
    /// </summary>
    [Collection("Mvx.IoCProvider")]
    public class DiscoveryAndFilesTests : IAsyncLifetime
    {
        private readonly string _folder = Directory.CreateTempSubdirectory("disco").FullName;
        /// <summary>
        /// The unit reports model VPS10 and requires the password the login tests send.
        /// </summary>
        private readonly Unit _unit = new(new UnitOptions { Model = "VPS10", Password = "secret" });
        private readonly UnitFiles _files;
        private readonly TcpLineServer _server;
        private readonly DiscoveryResponder _responder;
        private readonly FtpServer _ftp;
        private readonly TestInteractionService _interaction = new();
        /// <summary>
        /// Set only once discovery starts, so tests that never start it leave this null, hence the
        /// null-conditional stop in teardown.
        /// </summary>
        private DeviceDiscoveryManager _manager;

        public DiscoveryAndFilesTests()
        {
            _files = new UnitFiles(_unit, Directory.CreateDirectory(Path.Combine(_folder, "unit")).FullName);
            _server = new TcpLineServer(_unit, IPAddress.Loopback, 0);
            _server.Start();
            // The responder gets its own port (0, chosen by the OS) and the line server's real
            // port.
            _responder = new DiscoveryResponder(_unit, _files, IPAddress.Loopback, 0, _server.Port);
            _responder.Start();
            _ftp = new FtpServer(_unit, _files, IPAddress.Loopback, 0);
        }

        public async Task InitializeAsync()
        {
            await _ftp.StartAsync();
        }

        public async Task DisposeAsync()
        {
            // The manager is stopped first, and the folder is deleted last, after the file store
            // that lives in it is disposed.
            _manager?.StopDeviceManagement();
            _responder.Dispose();
            _server.Dispose();
            await _ftp.DisposeAsync();
            _files.Dispose();
            Directory.Delete(_folder, true);
        }

        #region Discovery

        [Fact]
        public async Task DiscoveryLeavesOutAUnitOfAModelTheVendorDoesNotSupport()
        {
            // A second unit of a model the test vendor does not list, with its own store and
            // responder. Its responder is given 10001 where the line server's port goes, and no
            // line server is started for it.
            var vps7 = new Unit(new UnitOptions { Model = "VPS7" });
            using var files = new UnitFiles(vps7, Path.Combine(_folder, "vps7"));
            using var responder = new DiscoveryResponder(vps7, files, IPAddress.Loopback, 0, 10001);
            responder.Start();
            // StartProgram installs a vendor that lists only VPS10, so the VPS7 reply is dropped.
            StartProgram();
            // Waiting for the end of a discovery round, not for a fixed time, means the empty
            // device list reflects a whole processed round.
            var roundEnded = new TaskCompletionSource();
            _manager = StartDiscovery(responder.Port);
            _manager.DeviceDiscoveryEnded += (_, _) => roundEnded.TrySetResult();

            // Patience bounds the wait; WaitAsync throws TimeoutException if the round never ends.
            await roundEnded.Task.WaitAsync(Patience);

            Assert.Empty(Mvx.IoCProvider.Resolve<IApplicationService>().Devices);
        }

        [Fact]
        public async Task AUnitThatMissesARoundIsMarkedOffline()
        {
            StartProgram();
            var unit = await FindAsync(_responder.Port);
            Assert.Equal(("VPS10", "SN1000123", ConnectionStates.Online), (unit.ModelNumber, unit.SerialNumber, unit.ConnectionState));

            // With the responder gone the unit no longer answers, so the scan requested next is a
            // round it misses.
            _responder.Dispose();
            _manager.RequestDeviceScan();

            await Until(() => unit.ConnectionState == ConnectionStates.Offline);
        }

        [Fact]
        public async Task ConfiguringAUnitSendsItTheNewAddressSettings()
        {
            StartProgram();
            var unit = await FindAsync(_responder.Port);
            // The hook fills only the subnet mask when the configure dialog is shown.
            _interaction.OnDialog = dialog => ((ConfigureDeviceDialogViewModel)dialog).IPSubnetMask = "255.255.255.0";

            await Mvx.IoCProvider.Resolve<IDeviceDiscoveryService>().ConfigureDevice(unit);

            // ConfigureDevice leaves the device in ConfiguringNetwork. The new mask reaches the
            // Unit asynchronously, so it is polled for.
            Assert.Equal(ConnectionStates.ConfiguringNetwork, unit.ConnectionState);
            await Until(() => _unit.Value("System.Comms.Ethernet.IPSubnetMask") == "255.255.255.0");
        }

        #endregion

        #region SignalR

        [Fact]
        public async Task ConnectingOverSignalRLogsInAndPulls()
        {
            // The SignalR server shares the unit and file store and listens on its own OS-chosen
            // port.
            await using var chat = new ChatServer(_unit, _files, IPAddress.Loopback, 0);
            await chat.StartAsync();
            var devices = StartProgram();

            // The host names the SignalR server's port, not the line server's, so the login goes
            // through the SignalRConnection registered in StartProgram.
            await LogInAsync("secret", host: $"127.0.0.1:{chat.Port}");
            // Pulling fills the device's configuration, which supplies the windows checked below.
            await devices.DeviceContext.State.PullAsync();

            Assert.IsType<SignalRConnection>(devices.DeviceContext.Device.Connection);
            Assert.IsType<DeviceLoggedInState>(devices.DeviceContext.State);
            Assert.Equal(new[] { "Window1", "Window2" }, devices.DeviceContext.Device.Configuration.Windows.Where(w => w.Canvas.Number == 1).Select(w => w.FullName));
        }

        #endregion

        #region Serial

        /// <summary>
        /// A serial port that is not there fails to open; the connection is then closed, not left opening.
        /// </summary>
        [Fact]
        public async Task ASerialPortThatIsNotThereLeavesTheConnectionClosed()
        {
            // COM99 must not exist on the machine running the tests.
            var connection = new SerialConnection("COM99");

            // The method group is passed as the Func<Task> that ThrowsAsync awaits.
            await Assert.ThrowsAsync<ConnectionException>(connection.ConnectAsync);

            Assert.Equal(ConnectionState.Closed, connection.State);
        }

        /// <summary>
        /// After a disconnect the serial connection opens its port again: the next try fails as the first did, on
        /// the missing port.
        /// </summary>
        [Fact]
        public async Task ASerialConnectionOpensItsPortAgainAfterADisconnect()
        {
            var connection = new SerialConnection("COM99");
            var first = await Assert.ThrowsAsync<ConnectionException>(connection.ConnectAsync);

            await connection.DisconnectAsync();
            var second = await Assert.ThrowsAsync<ConnectionException>(connection.ConnectAsync);

            // Matching inner exception types show the second attempt failed the same way as the
            // first, on opening the port.
            Assert.IsType(first.InnerException.GetType(), second.InnerException);
        }

        #endregion

        #region Files

        [Fact]
        public async Task AnEdidFileTheUnitCannotReadIsReportedAsInvalid()
        {
            StartProgram();
            await LogInAsync("secret");
            var edidFile = Path.Combine(_folder, "broken.edd");
            // A 128-byte file of zeros that the unit fails to validate; the error text is checked
            // word for word.
            File.WriteAllBytes(edidFile, new byte[128]);

            var dialog = ObjectCreator.CreateAndStart<InstallEdidDialogViewModel>();
            dialog.EdidFilePath = edidFile;
            await dialog.StartInstall();

            Assert.Equal("Error: Validation failed. Not a valid EDID.", dialog.ErrorMessage);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// The program joined with the test doubles and a vendor of VPS10s only, the connections pointed at the
        /// stand-in and FTP at its port.
        /// </summary>
        private IDeviceManagerService StartProgram()
        {
            // Everything registered below goes in before IDeviceManagerService is resolved at the
            // end, so that resolve sees these registrations.
            var ioc = Join(_interaction, application: new TestApplicationService());
            // One shared Ethernet connection aimed at the line server's real port.
            ioc.RegisterSingleton<IEthernetConnection>(new EthernetConnection("127.0.0.1", _server.Port));
            // Registered as a type, so each resolve builds a new connection.
            ioc.RegisterType<ISignalRConnection, SignalRConnection>();
            ioc.Resolve<IVendorService>().Vendor = new Vps10Vendor();
            ((FtpClientService)ioc.Resolve<IFtpClientService>()).Port = _ftp.Port;
            return ioc.Resolve<IDeviceManagerService>();
        }

        private static DeviceDiscoveryManager StartDiscovery(int port)
        {
            // Broadcast address and port are overridden to loopback and the given responder port
            // before BeginDeviceManagement starts the rounds.
            var manager = Mvx.IoCProvider.Resolve<IDeviceDiscoveryService>().DeviceManager;
            manager.BroadcastAddress = IPAddress.Loopback;
            manager.Port = port;
            manager.BeginDeviceManagement();
            return manager;
        }

        private async Task<DeviceInfo> FindAsync(int port)
        {
            // Kept in _manager so teardown stops it and tests can request scans.
            _manager = StartDiscovery(port);
            var devices = Mvx.IoCProvider.Resolve<IApplicationService>().Devices;
            await Until(() => devices.Count > 0);
            // Assert.Single fails if the round found more than one device.
            return Assert.Single(devices);
        }

        private sealed class Vps10Vendor : VendorBase
        {
            public Vps10Vendor()
            {
                // VPS10 is the only supported variant, which is what drops the VPS7 in discovery.
                SupportedProductVariants = new List<BaseProductVariantInfo> { new VPS10ProductVariantInfo() };
            }
        }

        #endregion
    }
}
