using System.Collections.ObjectModel;
using System.Globalization;
using System.Net;
using Device;
using MvvmCross;
using MvvmCross.IoC;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using MvvmCross.Views;
using Panther.Core;
using Panther.Core.DeviceDiscovery;
using Panther.Core.Devices;
using Panther.Core.Licence;
using Panther.Core.Messaging;
using Panther.Core.Model;
using Panther.Core.Networking;
using Panther.Core.Providers;
using Panther.Core.Resources;
using Panther.Core.Services;
using Panther.Core.ViewModels;
using Panther.Core.ViewModels.Dialogs;
using Panther.WPF.Networking;
using Panther.WPF.Services;
using Xunit;

namespace Panther.Tests
{
    /// <summary>
    /// Jobs, part two, on the unit: the view models the program shows, joined as the core App and the launcher's vendor
    /// join them, logged in to the stand-in unit (command port, FTP storage) on loopback. The platform's parts are test
    /// doubles: presenter, interaction (the user) and application service.
    /// </summary>
    [Collection("Mvx.IoCProvider")]
    public class JobsPartTwoDeviceTests : IAsyncLifetime
    {
        private const string Host = "127.0.0.1" + IEthernetConnection.ConnectionPortID;
        private static readonly TimeSpan Patience = TimeSpan.FromSeconds(15);

        private readonly string _folder = Directory.CreateTempSubdirectory("jobs2u").FullName;
        private readonly Unit _unit = new(new UnitOptions());
        private readonly UnitFiles _files;
        private readonly TcpLineServer _server;
        private readonly FtpServer _ftp;
        private readonly RecordingPresenter _presenter = new();
        private readonly TestInteractionService _user = new();
        private TestApplicationService _application;

        static JobsPartTwoDeviceTests()
        {
            // As the launcher does at start: its vendor strings before the core's.
            LocalStrings.Manager.Load("Launcher.WPF.Resources.LocalStrings", typeof(JobsPartTwoDeviceTests).Assembly);
        }

        public JobsPartTwoDeviceTests()
        {
            _files = new UnitFiles(_unit, Directory.CreateDirectory(Path.Combine(_folder, "unit")).FullName);
            _server = new TcpLineServer(_unit, IPAddress.Loopback, 0);
            _server.Start();
            _ftp = new FtpServer(_unit, _files, IPAddress.Loopback, 0);
        }

        public async Task InitializeAsync()
        {
            await _ftp.StartAsync();
            var ioc = new MvxIoCContainer();
            Mvx.IoCProvider = ioc;
            ioc.RegisterSingleton<IMvxIoCProvider>(ioc);
            ioc.RegisterSingleton<IMvxMessenger>(new MvxMessengerHub());
            ioc.RegisterSingleton<IMvxViewPresenter>(_presenter);
            ioc.RegisterSingleton<IMvxNavigationService>(new MvxNavigationService(ioc));
            ioc.RegisterSingleton<IInteractionService>(_user);
            ioc.RegisterSingleton<IApplicationService>(_application = new TestApplicationService());
            ioc.RegisterSingleton<IEthernetConnection>(new EthernetConnection("127.0.0.1", _server.Port));
            new App().Initialize();
            // As Setup does after the App's registrations.
            ioc.ConstructAndRegisterSingleton<IConsoleMessageService, ConsoleMessageService>();
            ioc.Resolve<IVendorService>().Vendor = new Launcher.WPF.Vendor();
            ((FtpClientService)ioc.Resolve<IFtpClientService>()).Port = _ftp.Port;
        }

        public async Task DisposeAsync()
        {
            _server.Dispose();
            await _ftp.DisposeAsync();
            Directory.Delete(_folder, true);
        }

        private static T Resolve<T>() where T : class => Mvx.IoCProvider.Resolve<T>();

        private static IDeviceManagerService Devices => Resolve<IDeviceManagerService>();

        private static DeviceConfiguration Configuration => Resolve<IConfigurationService>().Configuration;

        /// <summary>
        /// 14.9: the console page (ConsoleViewModel) sends the typed command to the unit and its reply goes to the
        /// console log; the log is exported to the file chosen and opened, then cleared. (Panther.WPF's console service
        /// moves the lines into its log through WPF's dispatcher, which Linux lacks: the reply is read from the lines
        /// the service is handed.)
        /// </summary>
        [Fact]
        public async Task Console_SendsACommandExportsTheLogAndClearsIt()
        {
            await ConnectAndReadAsync();
            var lines = new List<string>();
            using var token = Resolve<IMvxMessenger>().Subscribe<MessageProcessorConsoleMessage>(m => { lock (lines) lines.Add(m.ConsoleMessage); });
            var console = await ShowAsync<ConsoleViewModel>();

            console.Command = "System.SerialNumber";
            await console.SendCommand();
            _user.SaveFileName = Path.Combine(_folder, "console.txt");
            await console.ExportToLog();
            console.Command = "System.ModelNumber";
            await console.ClearLog();

            lock (lines) Assert.Contains(lines, l => l.EndsWith("<< System.SerialNumber = SN1000123"));
            Assert.True(File.Exists(_user.SaveFileName));
            Assert.Equal(_user.SaveFileName, _application.Opened.Single());
            Assert.Empty(Resolve<IConsoleMessageService>().ActualMessages);
            Assert.Equal("System.ModelNumber", console.Command);
        }

        /// <summary>
        /// 14.6: settings pages (SettingsPageViewModel) that show what was read from the unit and save edits back with
        /// the settings push: system information, users (a second user with a password), system services (SNMP on; the
        /// unit is to reboot later), front panel brightness and slot status (an input's alias, saved on the unit now).
        /// </summary>
        [Fact]
        public async Task Settings_SystemUsersServicesFrontPanelAndSlotStatus_ReadFromTheUnitAndSavedBack()
        {
            await ConnectAndReadAsync();
            var settings = await ShowSettingsAsync();

            await OpenAsync(settings, SettingTypes.System);
            var system = settings.SystemInformationViewModel;
            Assert.Equal(("VPS10", "SN1000123", "1.4.2"), (system.ModelNumber, system.SerialNumber, system.FirmwareVersion));

            await OpenAsync(settings, SettingTypes.Users);
            var users = settings.UserSettingsViewModel;
            Assert.Equal("admin", users.AdminUsername);
            users.User1Username = "operator";
            users.User1Password = "op-pass1";
            users.User1ConfirmPassword = "op-pass1";
            await users.Save();

            await OpenAsync(settings, SettingTypes.SystemServices);
            var services = settings.SystemServicesSettingsViewModel;
            services.SNMPSettingsViewModel.Enabled = true;
            services.SNMPSettingsViewModel.Community = "wall";
            _user.Answer = MessageDialogButtons.Negative;
            await services.Save();
            _user.Answer = MessageDialogButtons.Affirmative;

            await OpenAsync(settings, SettingTypes.FrontPanelSettings);
            var frontPanel = settings.FrontPanelSettingsViewModel;
            frontPanel.Backlight.Brightness = 80;
            await frontPanel.SaveSaveFrontPanelSettingsAsync();

            await OpenAsync(settings, SettingTypes.SlotStatus);
            var slots = settings.SlotStatusViewModel;
            slots.Inputs.First(i => i.FullName == "Slot1.In1").Alias = "Camera";
            var dbg = new List<string>();
            using var dbgToken = Resolve<IMvxMessenger>().Subscribe<MessageProcessorConsoleMessage>(m => { lock (dbg) dbg.Add(m.ConsoleMessage); });
            var input = slots.Inputs.First(i => i.FullName == "Slot1.In1");
            await slots.Apply();
            await Task.Delay(500);
            lock (dbg) Console.Error.WriteLine("DBG " + input.GetType() + " changes=" + input.HasChanges() + "\n" + string.Join("\n", dbg.Where(l => l.Contains("Slot1.In1"))));

            Assert.Equal(
                new[] { "operator", "op-pass1", "On", "wall", "80", "Camera" },
                new[] { "System.Security.User1Username", "System.Security.User1Password", "System.Services.SNMP.Enabled", "System.Services.SNMP.Community", "FrontPanel.Backlight.Brightness", "Slot1.In1.Alias" }.Select(UnitValue));
        }

        #region Helpers

        private async Task<SettingsPageViewModel> ShowSettingsAsync()
        {
            await Resolve<IMvxNavigationService>().Navigate<SettingsPageViewModel, SettingMenu>(new SettingMenu { SettingType = SettingTypes.General });
            return Assert.IsType<SettingsPageViewModel>(_presenter.Shown.Last());
        }

        /// <summary>
        /// Picks a page in one of the settings page's menus, as the menus' command does.
        /// </summary>
        private static async Task OpenAsync(SettingsPageViewModel settings, SettingTypes type)
        {
            await settings.SelectSettingMenuCommand(settings.SettingMenus.Concat(settings.InformationMenus).Concat(settings.FrontPanelMenus).Single(m => m.SettingType == type));
            Assert.Equal(type, settings.ActiveSettingType);
        }

        /// <summary>
        /// Logs in to the stand-in unit and reads its configuration, as the login dialog (DeviceManagerService's
        /// connect) and the connect dialog's Read do.
        /// </summary>
        private static async Task ConnectAndReadAsync()
        {
            // The configuration service loads its blank configuration at start without awaiting it.
            var configurations = Resolve<IConfigurationService>();
            await Until(() => configurations.Configuration != null);
            await configurations.LoadBlankAsync();
            Devices.DeviceContext.Device.Configuration = configurations.Configuration;
            await Devices.ConnectAsync(Host, "admin", "admin", false);
            await ObjectCreator.CreateAndStart<ConnectToDeviceDialogViewModel>().ReadAsync();
        }

        private async Task<T> ShowAsync<T>() where T : IMvxViewModel
        {
            await Resolve<IMvxNavigationService>().Navigate<T>();
            return Assert.IsType<T>(_presenter.Shown.Last());
        }

        private string UnitValue(string path)
        {
            lock (_unit.Lock)
            {
                return _unit.State.Find(path)?.Value;
            }
        }

        private static async Task Until(Func<bool> condition)
        {
            var end = DateTime.UtcNow + Patience;
            while (!condition())
            {
                Assert.True(DateTime.UtcNow < end, "timed out");
                await Task.Delay(20);
            }
        }

        private sealed class RecordingPresenter : IMvxViewPresenter
        {
            public List<IMvxViewModel> Shown { get; } = new();

            public Task<bool> Show(IMvxViewModel viewModel)
            {
                (Shown.LastOrDefault() as IMvxPageViewModel)?.NavigatingFrom();
                Shown.Add(viewModel);
                (viewModel as IMvxPageViewModel)?.NavigatingTo();
                return Task.FromResult(true);
            }
        }

        private sealed class TestApplicationService : IApplicationService
        {
            public List<string> Opened { get; } = new();
            public Version ApplicationVersion { get; } = new(1, 0);
            public IDisplayUnitsProvider DisplayUnitsProvider { get; set; } = new DisplayUnitsProvider();
            public IDictionary<string, string> AppSettings { get; set; } = new Dictionary<string, string>();
            public IApplicationSettings ApplicationSettings { get; set; } = new ApplicationSettings();
            public double WallPixelsToDisplayUnits(double wallPixels) => wallPixels;
            public double WallPixelsToDisplayUnits(double wallPixels, PixelMode pixelMode) => wallPixels;
            public double DisplayUnitsToWallPixels(double displayUnits, CultureInfo culture) => displayUnits;
            public double DisplayUnitsToWallPixels(double displayUnits, PixelMode pixelMode, CultureInfo culture) => displayUnits;
            public int DisplayUnitsToCanvasPoints(double displayUnits, double pixelSize) => (int)displayUnits;
            public double CanvasPointsToWallPixels(int canvasPointValue, double pixelSize) => canvasPointValue;
            public double CanvasPointsToMicrons(int canvasPointValue, double pixelSize) => canvasPointValue;
            public double CanvasPointsToMicrons(int canvasPointValue, double pixelSize, PixelMode pixelMode) => canvasPointValue;
            public int MicronsToCanvasPoints(double microns, double pixelSize) => (int)microns;
            public int MicronsToCanvasPoints(double microns, double pixelSize, PixelMode pixelMode) => (int)microns;
            public int WallPixelsToCanvasPoints(double wallPixels, double pixelSize) => (int)wallPixels;
            public ObservableCollection<DeviceInfo> Devices { get; } = new();
            public string Open(string pathToHelpFile)
            {
                Opened.Add(pathToHelpFile);
                return pathToHelpFile;
            }

            public void Save() { }
            public Task CheckDesktopResolutionAsync() => Task.CompletedTask;
            public Task<bool> RequestCloseAsync() => Task.FromResult(true);
            public string ConnectToDeviceLastUsername => "admin";
            public string ConnectToDevicePassword => "admin";
            public string ConnectToLastDevice => Host;
            public LicenseInfo LicenseInfo { get; set; }
            public void SaveWindowState() { }
            public void LoadWindowState() { }
        }

        #endregion
    }
}
