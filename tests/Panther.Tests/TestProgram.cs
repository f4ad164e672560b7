using System.Net;
using Device;
using MvvmCross;
using MvvmCross.IoC;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using MvvmCross.Views;
using Panther.Core;
using Panther.Core.Devices;
using Panther.Core.Networking;
using Panther.Core.Providers;
using Panther.Core.Resources;
using Panther.Core.Services;
using Panther.Core.Services.Debugging;
using Panther.Core.ViewModels;
using Panther.Core.ViewModels.ConfigurationEditor;
using Panther.Core.ViewModels.Dialogs;
using Panther.WPF.Networking;
using Panther.WPF.Services;
using Panther.WPF.Services.Debugging;
using Xunit;

namespace Panther.Tests
{
    /// <summary>
    /// The program as the launcher and Setup join it, in a new container: the core App, Setup's services after it and
    /// the launcher's vendor; the platform's parts are the test's: the user (dialogs), the presenter and the
    /// application service (Panther.WPF's own when none is given). What the tests then do through it.
    /// </summary>
    public static class TestProgram
    {
        /// <summary>
        /// The host a user types for the stand-in unit (the TCP connection, registered at the stand-in's port).
        /// </summary>
        public const string UnitHost = "127.0.0.1" + IEthernetConnection.ConnectionPortID;

        public static readonly TimeSpan Patience = TimeSpan.FromSeconds(15);

        // A 1x1 white PNG, standing in for the company logo and the rendered configuration.
        public static readonly byte[] BlankPng = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4//8/AAX+Av4N70a4AAAAAElFTkSuQmCC");

        static TestProgram()
        {
            // As the launcher does at start: its vendor strings (the card types it offers) before the core's.
            LocalStrings.Manager.Load("Launcher.WPF.Resources.LocalStrings", typeof(Launcher.WPF.Vendor).Assembly);
        }

        public static MvxIoCContainer Join(IInteractionService user, TestPresenter presenter = null, IApplicationService application = null, bool shell = true)
        {
            var ioc = new MvxIoCContainer();
            Mvx.IoCProvider = ioc;
            ioc.RegisterSingleton<IMvxIoCProvider>(ioc);
            ioc.RegisterSingleton<IMvxMessenger>(new MvxMessengerHub());
            ioc.RegisterSingleton<IMvxViewPresenter>(presenter ?? new TestPresenter());
            ioc.RegisterSingleton<IMvxNavigationService>(new MvxNavigationService(ioc));
            ioc.RegisterSingleton<IInteractionService>(user);
            if (application != null)
            {
                ioc.RegisterSingleton(application);
            }
            else
            {
                ioc.ConstructAndRegisterSingleton<IApplicationService, ApplicationService>();
            }

            new App().Initialize();
            // As Setup does after the App's registrations, but for the Windows clipboard (WPF): the core's stays.
            ioc.ConstructAndRegisterSingleton<IConsoleMessageService, ConsoleMessageService>();
            ioc.ConstructAndRegisterSingleton<IEncoder100Service, Encoder100Service>();
            ioc.ConstructAndRegisterSingleton<IEztvServerService, EztvServerService>();
            ioc.ConstructAndRegisterSingleton<IDebugService, DebugService>();
            ioc.Resolve<IVendorService>().Vendor = new Launcher.WPF.Vendor();

            // The shell, as the core App's start shows it before the licence check (its status bar asks WPF for the
            // desktop's resolution: left out).
            if (shell)
            {
                var navigation = ioc.Resolve<IMvxNavigationService>();
                ioc.RegisterSingleton(ioc.IoCConstruct<MainViewModel>());
                navigation.Navigate<MainViewModel>().Wait();
                navigation.Navigate<MainMenuViewModel>().Wait();
                navigation.Navigate<HeaderViewModel>().Wait();
            }

            return ioc;
        }

        public static async Task Until(Func<bool> condition)
        {
            var end = DateTime.UtcNow + Patience;
            while (!condition())
            {
                Assert.True(DateTime.UtcNow < end, "timed out");
                await Task.Delay(20);
            }
        }

        /// <summary>
        /// A value in the stand-in unit's state, null where it has none.
        /// </summary>
        public static string Value(this Unit unit, string path)
        {
            lock (unit.Lock)
            {
                return unit.State.Find(path)?.Value;
            }
        }

        /// <summary>
        /// The values of a node's children in the stand-in unit's state (a list's items).
        /// </summary>
        public static List<string> Values(this Unit unit, string path)
        {
            lock (unit.Lock)
            {
                return unit.State.Find(path).Children.Select(c => c.Value).ToList();
            }
        }

        /// <summary>
        /// The page, navigated to as the program navigates.
        /// </summary>
        public static async Task<T> ShowAsync<T>() where T : IMvxViewModel
        {
            await Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<T>();
            return Assert.IsType<T>(Presenter.Page);
        }

        /// <summary>
        /// What the home page's "new configuration" command opens, with its first configuration made and its card
        /// changes heard (the page subscribes just after it sets Current, on another thread here than the test's).
        /// </summary>
        public static async Task<ConfigurationEditorPageViewModel> OpenConfigurationEditorAsync()
        {
            await (await ShowAsync<HomePageViewModel>()).ConfigurationNew();
            var editor = Assert.IsType<ConfigurationEditorPageViewModel>(Presenter.Page);
            await Until(() => editor.Current != null && Mvx.IoCProvider.Resolve<IMvxMessenger>().HasSubscriptionsForTag<SlotCardChangedMesssage>(null));
            return editor;
        }

        /// <summary>
        /// A new VPS10 configuration, made in the configuration editor the home page opens and accepted there.
        /// </summary>
        public static async Task<DeviceConfiguration> NewConfigurationAsync(string name)
        {
            var editor = await OpenConfigurationEditorAsync();
            editor.ConfigurationName = name;
            await editor.AcceptNewConfiguration();
            return Mvx.IoCProvider.Resolve<IConfigurationService>().Configuration;
        }

        /// <summary>
        /// Logs in to the unit at the host typed as the login dialog does (DeviceManagerService's connect), the device
        /// starting from a blank configuration.
        /// </summary>
        public static async Task<IDeviceManagerService> LogInAsync(string password, string host = UnitHost)
        {
            // The service loads its own blank configuration at start without awaiting it.
            var configurations = Mvx.IoCProvider.Resolve<IConfigurationService>();
            await Until(() => configurations.Configuration != null);
            await configurations.LoadBlankAsync();
            var devices = Mvx.IoCProvider.Resolve<IDeviceManagerService>();
            devices.DeviceContext.Device.Configuration = configurations.Configuration;
            await devices.ConnectAsync(host, "admin", password, false);
            return devices;
        }

        /// <summary>
        /// Logs in to the stand-in unit and reads its configuration, as the login dialog (DeviceManagerService's
        /// connect) and the connect dialog's Read do.
        /// </summary>
        public static async Task ConnectAndReadAsync(string password = "admin")
        {
            await LogInAsync(password);
            await ObjectCreator.CreateAndStart<ConnectToDeviceDialogViewModel>().ReadAsync();
        }

        /// <summary>
        /// The settings page as the program navigates to it (with the page of the type given, the general one where
        /// none is), then, where another type is named, that page picked in one of its menus as the menus' command does.
        /// </summary>
        public static async Task<SettingsPageViewModel> ShowSettingsAsync(SettingTypes start = SettingTypes.General, SettingTypes? pick = null)
        {
            await Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<SettingsPageViewModel, SettingMenu>(new SettingMenu { SettingType = start });
            var settings = Assert.IsType<SettingsPageViewModel>(Presenter.Page);
            if (pick is { } type)
            {
                await settings.PickAsync(type);
            }

            return settings;
        }

        /// <summary>
        /// Picks a page in one of the settings page's menus, as the menus' command does.
        /// </summary>
        public static async Task PickAsync(this SettingsPageViewModel settings, SettingTypes type)
        {
            await settings.SelectSettingMenuCommand(settings.SettingMenus.Concat(settings.InformationMenus).Concat(settings.FrontPanelMenus).Single(m => m.SettingType == type));
            Assert.Equal(type, settings.ActiveSettingType);
        }

        /// <summary>An EDID base block: manufacturer PAN, checksum made to fit.</summary>
        public static byte[] Edid()
        {
            var edid = new byte[128];
            new byte[] { 0x00, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0x00 }.CopyTo(edid, 0);
            edid[8] = ('P' - 'A' + 1) << 2 | ('A' - 'A' + 1) >> 3;
            edid[9] = ('A' - 'A' + 1) << 5 & 0xFF | ('N' - 'A' + 1);
            edid[18] = 1;
            edid[19] = 3;
            edid[127] = (byte)(256 - edid.Take(127).Sum(b => b) % 256);
            return edid;
        }

        private static TestPresenter Presenter => (TestPresenter)Mvx.IoCProvider.Resolve<IMvxViewPresenter>();
    }

    /// <summary>
    /// A test class of jobs on the stand-in unit, set up anew for each test: the unit on free loopback ports (its command
    /// port, its storage in a new folder served over FTP), and the program joined with the test's user, presenter and
    /// application service, the connections registered as Setup registers them (the TCP one at the stand-in's port),
    /// the FTP client at the stand-in's FTP port, the login dialog's discovery asking loopback, not broadcast.
    /// </summary>
    public abstract class DeviceTestBase : IAsyncLifetime
    {
        protected DeviceTestBase(UnitOptions options)
        {
            Unit = new Unit(options);
            Files = new UnitFiles(Unit, Directory.CreateDirectory(Path.Combine(Folder, "unit")).FullName);
            Server = new TcpLineServer(Unit, IPAddress.Loopback, 0);
            Server.Start();
            Ftp = new FtpServer(Unit, Files, IPAddress.Loopback, 0);
        }

        protected string Folder { get; } = Directory.CreateTempSubdirectory("unit").FullName;

        protected Unit Unit { get; }

        protected UnitFiles Files { get; }

        protected TcpLineServer Server { get; }

        protected FtpServer Ftp { get; }

        protected TestPresenter Presenter { get; } = new();

        protected TestInteractionService User { get; } = new();

        protected TestApplicationService Application { get; } = new();

        protected static IConfigurationService Configurations => Mvx.IoCProvider.Resolve<IConfigurationService>();

        protected static IDeviceManagerService Devices => Mvx.IoCProvider.Resolve<IDeviceManagerService>();

        public async Task InitializeAsync()
        {
            await Ftp.StartAsync();
            var ioc = TestProgram.Join(User, Presenter, Application);
            ioc.RegisterSingleton<ISerialConnection>(new SerialConnection());
            ioc.RegisterSingleton<IEthernetConnection>(new EthernetConnection("127.0.0.1", Server.Port));
            ((FtpClientService)ioc.Resolve<IFtpClientService>()).Port = Ftp.Port;
            ioc.Resolve<IDeviceDiscoveryService>().DeviceManager.BroadcastAddress = IPAddress.Loopback;
            // The configuration service loads its blank configuration at start without awaiting it.
            await TestProgram.Until(() => Configurations.Configuration != null);
        }

        public async Task DisposeAsync()
        {
            Mvx.IoCProvider.Resolve<IDeviceDiscoveryService>().DeviceManager.StopDeviceManagement();
            Server.Dispose();
            await Ftp.DisposeAsync();
            Files.Dispose();
            Directory.Delete(Folder, true);
        }
    }

    // Mvx.IoCProvider is process-wide: this collection runs alone.
    [CollectionDefinition("Mvx.IoCProvider", DisableParallelization = true)]
    public class MvxIoCProviderCollection
    {
    }
}
