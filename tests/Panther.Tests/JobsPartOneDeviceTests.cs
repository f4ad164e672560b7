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
using Panther.Core.Contexts;
using Panther.Core.Contexts.DeviceStates;
using Panther.Core.DeviceDiscovery;
using Panther.Core.Licence;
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
    /// Issue 13, part one, the jobs that need a unit: each driven through the view model the program shows, joined as
    /// the core App and the launcher's vendor join it, against the stand-in unit on a free loopback port (the typed
    /// host 127.0.0.1:10001 picks the TCP connection, registered at the stand-in's port). The platform's parts are test
    /// doubles: presenter, dialogs (the user's answers), application service.
    /// </summary>
    [Collection("Mvx.IoCProvider")]
    public class JobsPartOneDeviceTests : IAsyncLifetime
    {
        private const string Host = "127.0.0.1" + IEthernetConnection.ConnectionPortID;
        private static readonly TimeSpan Patience = TimeSpan.FromSeconds(15);

        private readonly Unit _unit = new(new UnitOptions { Model = "VPS10", Password = "secret" });
        private readonly TcpLineServer _server;
        private readonly Presenter _presenter = new();
        private readonly TestInteractionService _interaction = new();
        private TestApplicationService _application;

        static JobsPartOneDeviceTests()
        {
            // As the launcher does at start: its vendor strings before the core's.
            LocalStrings.Manager.Load("Launcher.WPF.Resources.LocalStrings", typeof(JobsPartOneDeviceTests).Assembly);
        }

        public JobsPartOneDeviceTests()
        {
            _server = new TcpLineServer(_unit, IPAddress.Loopback, 0);
            _server.Start();
        }

        public async Task InitializeAsync()
        {
            var ioc = new MvxIoCContainer();
            Mvx.IoCProvider = ioc;
            ioc.RegisterSingleton<IMvxIoCProvider>(ioc);
            ioc.RegisterSingleton<IMvxMessenger>(new MvxMessengerHub());
            ioc.RegisterSingleton<IMvxViewPresenter>(_presenter);
            ioc.RegisterSingleton<IMvxNavigationService>(new MvxNavigationService(ioc));
            ioc.RegisterSingleton<IInteractionService>(_interaction);
            ioc.RegisterSingleton<IApplicationService>(_application = new TestApplicationService());
            new App().Initialize();
            // As Setup does after the App's registrations; the TCP connection goes to the stand-in's port.
            ioc.RegisterSingleton<ISerialConnection>(new SerialConnection());
            ioc.RegisterSingleton<IEthernetConnection>(new EthernetConnection("127.0.0.1", _server.Port));
            ioc.ConstructAndRegisterSingleton<IEncoder100Service, Encoder100Service>();
            ioc.ConstructAndRegisterSingleton<IEztvServerService, EztvServerService>();
            ioc.Resolve<IVendorService>().Vendor = new Launcher.WPF.Vendor();
            // The login dialog looks for units: asked of loopback, not broadcast.
            ioc.Resolve<IDeviceDiscoveryService>().DeviceManager.BroadcastAddress = IPAddress.Loopback;
            // The service starts with a blank configuration it loads without awaiting.
            await Until(() => Configurations.Configuration != null);
        }

        public Task DisposeAsync()
        {
            Mvx.IoCProvider.Resolve<IDeviceDiscoveryService>().DeviceManager.StopDeviceManagement();
            _server.Dispose();
            return Task.CompletedTask;
        }

        private static IConfigurationService Configurations => Mvx.IoCProvider.Resolve<IConfigurationService>();

        private static IDeviceManagerService Devices => Mvx.IoCProvider.Resolve<IDeviceManagerService>();

        /// <summary>
        /// 13.1: the home page (HomePageViewModel) connects to the unit the settings name as last connected to, then,
        /// disconnected, to the recent device the login added. Stand-in: its user, its System (model, description).
        /// </summary>
        [Fact]
        public async Task HomePage_ConnectsToTheLastUnitAndToARecentDevice()
        {
            _application.ApplicationSettings.DeviceLastConnectTo = Host;
            _application.ApplicationSettings.ConnectToDeviceLastUsername = "admin";
            _interaction.OnDialog = d => ((LoginToDeviceDialogViewModel)d).Password = "secret";
            _interaction.OnDialogAsync = PressLogin;
            var home = await ShowAsync<HomePageViewModel>();

            await home.Connect();

            Assert.Equal(DeviceState.LoggedIn, Devices.DeviceContext.DeviceState);
            var recent = Assert.Single(_application.ApplicationSettings.RecentDevices);
            Assert.Equal((Host, "VPS10"), (recent.Host, recent.ModelNumber));
            home = await ShowAsync<HomePageViewModel>();
            await home.Disconnect();
            home.SelectedRecentDevice = Assert.Single(home.RecentDeviceViewModels);
            await home.LoadRecentDevice();
            Assert.Equal(DeviceState.LoggedIn, Devices.DeviceContext.DeviceState);
        }

        /// <summary>
        /// 13.3: after logging in (the login dialog from the home page), a blank local configuration is read from the
        /// unit; one edited offline is sent to it from the connect dialog (ConnectToDeviceDialogViewModel, Send); the
        /// home page disconnects. Stand-in: Window1's rotation.
        /// </summary>
        [Fact]
        public async Task AfterLogin_ReadsOrSendsTheConfigurationAndDisconnects()
        {
            var home = await LogInAsync();
            var window = Configurations.Configuration.Windows.Single(w => w.FullName == "Window1");
            await home.Disconnect();
            Assert.IsType<DeviceDisconnectedWithReasonState>(Devices.DeviceContext.State);
            window.Rotation = 90;
            Assert.Equal("0", UnitValue("Window1.Rotation"));

            _interaction.Answer = MessageDialogButtons.FirstAuxiliary;
            await home.Connect();

            Assert.Equal("Loaded configuration", _interaction.LastDialogTitle);
            Assert.Equal("90", UnitValue("Window1.Rotation"));
        }

        /// <summary>
        /// 13.3: standby on (confirmed) and off from the main menu (MainMenuViewModel) while logged in. Stand-in:
        /// System.StandbyMode.
        /// </summary>
        [Fact]
        public async Task MainMenu_PutsTheUnitInStandbyAndBack()
        {
            await LogInAsync();
            var menu = Mvx.IoCProvider.IoCConstruct<MainMenuViewModel>();
            menu.Start();
            var system = Configurations.Configuration.SystemSettings;

            menu.ToggleStandbyMode();
            Assert.True(menu.ShowConfirmStandby);
            menu.EnterStandby();

            await Until(() => UnitValue("System.StandbyMode") == "On" && system.StandbyMode == StandbyMode.On);
            menu.ToggleStandbyMode();
            await Until(() => UnitValue("System.StandbyMode") == "Off" && system.StandbyMode == StandbyMode.Off);
            Assert.Equal(DeviceState.LoggedIn, Devices.DeviceContext.DeviceState);
        }

        /// <summary>
        /// 13.5: the wall editor (WallEditorPageViewModel) after logging in, in immediate mode: a window's rotation
        /// set in its editor item is sent to the unit at once; the live configuration is saved on the unit. Stand-in:
        /// Window1.Rotation, the System.SaveLiveConfig() call it keeps.
        /// </summary>
        [Fact]
        public async Task WallEditor_SendsAWindowChangeAtOnceAndSavesTheLiveConfiguration()
        {
            await LogInAsync();
            var page = await ShowAsync<WallEditorPageViewModel>();
            var window = page.CurrentVideoWall.WindowsViewModel.Sources.Single(w => w.ItemT.FullName == "Window1");

            window.Rotation = 90;

            await Until(() => UnitValue("Window1.Rotation") == "90");
            await page.SaveLiveConfig();
            Assert.Equal("()", UnitValue("System.SaveLiveConfig"));
        }

        /// <summary>
        /// 13.6: the presets panel (VWPStoryboardsViewModel) of the wall editor's canvas takes the unit's preset: the
        /// unit loads it and the panel marks it loaded on the unit's event. Stand-in: Stbd1 "Opening" on Canvas1,
        /// Preset.Current, Canvas1.StbdCurrent.
        /// </summary>
        [Fact]
        public async Task Presets_TakeAPresetOnTheUnit()
        {
            await LogInAsync();
            var page = await ShowAsync<WallEditorPageViewModel>();
            var presets = page.CurrentVideoWall.StoryboardsViewModel;
            presets.ViewAppeared();
            var opening = presets.StoryboardViewModels.Single(s => s.Storyboard.Name == "Opening");

            await presets.TakeAsync(opening);

            Assert.Equal(("1", "1"), (UnitValue("Preset.Current"), UnitValue("Canvas1.StbdCurrent")));
            await Until(() => opening.CurrentState == 1);
        }

        /// <summary>
        /// 13.7: the dashboard (DashboardPageViewModel, the administrator's landing page), after an output was put on the
        /// canvas in the wall editor: set to synchronised, a window's new input waits for Take; a window is highlighted;
        /// back in immediate mode, cut all to black blacks the canvas's output at once. Stand-in: Window1.Input,
        /// Slot2.Out1.CutToBlack.
        /// </summary>
        [Fact]
        public async Task Dashboard_TakesHighlightsAndCutsAllToBlack()
        {
            await LogInAsync();
            var wall = (await ShowAsync<WallEditorPageViewModel>()).CurrentVideoWall;
            wall.AvailableOutputs.Single(o => o.Item.FullName == "Slot2.Out1").AddViewportToCanvas(null);
            var page = await ShowAsync<DashboardPageViewModel>();
            var dashboard = page.SelectedDashboardViewModel;
            var source = dashboard.Sources.Single(s => s.Window.FullName == "Window1");

            page.IsInImmediateMode = false;
            await source.SelectInput(source.Inputs.Single(i => i.Input.FullName == "Slot1.In3"));
            Assert.Equal("Slot1.In1", UnitValue("Window1.Input"));
            await dashboard.Take();
            Assert.Equal("Slot1.In3", UnitValue("Window1.Input"));
            dashboard.HighlightWindow(source);
            Assert.Equal(source.Window.Alias, dashboard.ActiveWindowAlias);
            page.IsInImmediateMode = true;
            await source.SelectInput(source.Inputs.Single(i => i.Input.FullName == "Slot1.In4"));
            await Until(() => UnitValue("Window1.Input") == "Slot1.In4");
            await dashboard.Take();
            page.ToggleCutAllToBlack();

            Assert.True(page.IsCutAllToBlack);
            await Until(() => UnitValue("Slot2.Out1.CutToBlack") == "On");
        }

        /// <summary>
        /// 13.2: the login dialog (LoginToDeviceDialogViewModel) the home page shows: an empty host cannot log in, a
        /// wrong password keeps it open with the message, the right one logs in and reads the unit (blank local
        /// configuration: no connect dialog). Stand-in: its user admin/secret, its windows.
        /// </summary>
        [Fact]
        public async Task LoginDialog_RefusesAnEmptyHostAndAWrongPasswordThenLogsIn()
        {
            var home = await ShowAsync<HomePageViewModel>();
            var dialogs = new List<LoginToDeviceDialogViewModel>();
            var passwords = new Queue<string>(new[] { "wrong", "secret" });
            _interaction.OnDialog = d =>
            {
                var login = (LoginToDeviceDialogViewModel)d;
                dialogs.Add(login);
                Assert.False(login.CanLogin);
                login.Host = Host;
                login.Username = "admin";
                login.Password = passwords.Dequeue();
            };
            _interaction.OnDialogAsync = PressLogin;
            _interaction.Answer = MessageDialogButtons.Negative;

            await home.Connect();

            Assert.Equal("The username or password is not valid.", dialogs[0].ErrorMessage);
            Assert.IsType<DeviceDisconnectedWithReasonState>(Devices.DeviceContext.State);
            await home.Connect();
            Assert.Equal(DeviceState.LoggedIn, Devices.DeviceContext.DeviceState);
            Assert.Equal(new[] { "Window1", "Window2" }, Configurations.Configuration.Windows.Select(w => w.FullName));
            Assert.IsType<DashboardPageViewModel>(_presenter.Page);
        }

        #region Helpers

        /// <summary>
        /// The home page's Connect, the login dialog filled in with the stand-in's user, a blank configuration read
        /// from the unit.
        /// </summary>
        private async Task<HomePageViewModel> LogInAsync()
        {
            var home = await ShowAsync<HomePageViewModel>();
            _interaction.OnDialog = d =>
            {
                if (d is LoginToDeviceDialogViewModel login)
                {
                    (login.Host, login.Username, login.Password) = (Host, "admin", "secret");
                }
            };
            _interaction.OnDialogAsync = PressLogin;
            await home.Connect();
            Assert.Equal(DeviceState.LoggedIn, Devices.DeviceContext.DeviceState);
            return await ShowAsync<HomePageViewModel>();
        }

        /// <summary>
        /// The login dialog's own button; left open (a wrong password), the dialog is answered with the double's answer.
        /// </summary>
        private static Task PressLogin(MessageDialogViewModel dialog) => dialog is LoginToDeviceDialogViewModel login ? login.LoginAsync(null) : Task.CompletedTask;

        private static async Task<T> ShowAsync<T>() where T : IMvxViewModel
        {
            await Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<T>();
            return (T)((Presenter)Mvx.IoCProvider.Resolve<IMvxViewPresenter>()).Page;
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

        /// <summary>
        /// As MainView places a page: the page shown before hears NavigatingFrom, the new one NavigatingTo, then the
        /// page change is published.
        /// </summary>
        private sealed class Presenter : IMvxViewPresenter
        {
            public IMvxPageViewModel Page { get; private set; }

            public Task<bool> Show(IMvxViewModel viewModel)
            {
                if (viewModel is IMvxPageViewModel page)
                {
                    Page?.NavigatingFrom();
                    Page = page;
                    page.NavigatingTo();
                    Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new PageChangedMesssage(this, page));
                }

                return Task.FromResult(true);
            }
        }

        /// <summary>
        /// The application service's settings and recent lists kept in memory; units as the editor's settings say.
        /// </summary>
        private sealed class TestApplicationService : IApplicationService
        {
            private readonly IDisplayUnitsProvider _units = new DisplayUnitsProvider();

            public Version ApplicationVersion { get; } = new(1, 0);
            public IDisplayUnitsProvider DisplayUnitsProvider { get => _units; set { } }
            public IDictionary<string, string> AppSettings { get; set; } = new Dictionary<string, string>();
            public IApplicationSettings ApplicationSettings { get; set; } = new ApplicationSettings();
            public ObservableCollection<DeviceInfo> Devices { get; } = new();
            public LicenseInfo LicenseInfo { get; set; }
            public string ConnectToDeviceLastUsername => ApplicationSettings.ConnectToDeviceLastUsername ?? "";
            public string ConnectToDevicePassword => "";
            public string ConnectToLastDevice => ApplicationSettings.DeviceLastConnectTo ?? "";

            private PixelMode Mode => ApplicationSettings.EditorPixelMode;
            private DisplayUnits Units => ApplicationSettings.EditorDisplayUnits;

            public double WallPixelsToDisplayUnits(double wallPixels) => _units.WallPixelsToDisplayUnits(wallPixels, Mode, Units);
            public double WallPixelsToDisplayUnits(double wallPixels, PixelMode pixelMode) => _units.WallPixelsToDisplayUnits(wallPixels, pixelMode, Units);
            public double DisplayUnitsToWallPixels(double displayUnits, CultureInfo culture) => _units.DisplayUnitsToWallPixels(displayUnits, Mode, Units, culture);
            public double DisplayUnitsToWallPixels(double displayUnits, PixelMode pixelMode, CultureInfo culture) => _units.DisplayUnitsToWallPixels(displayUnits, pixelMode, Units, culture);
            public int DisplayUnitsToCanvasPoints(double displayUnits, double pixelSize) => _units.DisplayUnitsToCanvasPoints(displayUnits, pixelSize, Mode, Units);
            public double CanvasPointsToWallPixels(int canvasPointValue, double pixelSize) => _units.CanvasPointsToWallPixels(canvasPointValue, pixelSize, Mode);
            public double CanvasPointsToMicrons(int canvasPointValue, double pixelSize) => _units.CanvasPointsToMicrons(canvasPointValue, pixelSize, Mode);
            public double CanvasPointsToMicrons(int canvasPointValue, double pixelSize, PixelMode pixelMode) => _units.CanvasPointsToMicrons(canvasPointValue, pixelSize, pixelMode);
            public int MicronsToCanvasPoints(double microns, double pixelSize) => _units.MicronsToCanvasPoints(microns, pixelSize, Mode);
            public int MicronsToCanvasPoints(double microns, double pixelSize, PixelMode pixelMode) => _units.MicronsToCanvasPoints(microns, pixelSize, pixelMode);
            public int WallPixelsToCanvasPoints(double wallPixels, double pixelSize) => _units.WallPixelsToCanvasPoints(wallPixels, pixelSize, Mode);
            public string Open(string pathToHelpFile) => pathToHelpFile;
            public void Save() { }
            public Task CheckDesktopResolutionAsync() => Task.CompletedTask;
            public Task<bool> RequestCloseAsync() => Task.FromResult(true);
            public void SaveWindowState() { }
            public void LoadWindowState() { }
        }

        #endregion
    }
}
