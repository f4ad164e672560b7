using Device;
using MvvmCross;
using Panther.Core.Contexts;
using Panther.Core.Contexts.DeviceStates;
using Panther.Core.Contexts.DeviceStates.Reasons;
using Panther.Core.Model;
using Panther.Core.Providers;
using Panther.Core.ViewModels;
using Panther.Core.ViewModels.Dialogs;
using Xunit;
using static Panther.Tests.TestProgram;

namespace Panther.Tests
{
    /// <summary>
    /// The jobs that need a unit: each driven through the view model the program shows, joined as
    /// the core App and the launcher's vendor join it, against the stand-in unit on a free loopback port (the typed
    /// host 127.0.0.1:10001 picks the TCP connection, registered at the stand-in's port). The platform's parts are test
    /// doubles: presenter, dialogs (the user's answers), application service.
    /// </summary>
    [Collection("Mvx.IoCProvider")]
    public class ConnectedEditingTests : DeviceTestBase
    {
        public ConnectedEditingTests() : base(new UnitOptions { Model = "VPS10", Password = "secret" })
        {
        }

        /// <summary>
        /// The home page (HomePageViewModel) connects to the unit the settings name as last connected to, then,
        /// disconnected, to the recent device the login added. Stand-in: its user, its System (model, description).
        /// </summary>
        [Fact]
        public async Task HomePage_ConnectsToTheLastUnitAndToARecentDevice()
        {
            Application.ApplicationSettings.DeviceLastConnectTo = UnitHost;
            Application.ApplicationSettings.ConnectToDeviceLastUsername = "admin";
            User.OnDialog = d => ((LoginToDeviceDialogViewModel)d).Password = "secret";
            User.OnDialogAsync = PressLogin;
            var home = await ShowAsync<HomePageViewModel>();

            await home.Connect();

            Assert.Equal(DeviceState.LoggedIn, Devices.DeviceContext.DeviceState);
            var recent = Assert.Single(Application.ApplicationSettings.RecentDevices);
            Assert.Equal((UnitHost, "VPS10"), (recent.Host, recent.ModelNumber));
            home = await ShowAsync<HomePageViewModel>();
            await home.Disconnect();
            home.SelectedRecentDevice = Assert.Single(home.RecentDeviceViewModels);
            await home.LoadRecentDevice();
            Assert.Equal(DeviceState.LoggedIn, Devices.DeviceContext.DeviceState);
        }

        /// <summary>
        /// The login dialog (LoginToDeviceDialogViewModel) the home page shows: an empty host cannot log in, a
        /// wrong password keeps it open with the message, the right one logs in and reads the unit (blank local
        /// configuration: no connect dialog). Stand-in: its user admin/secret, its windows.
        /// </summary>
        [Fact]
        public async Task LoginDialog_RefusesAnEmptyHostAndAWrongPasswordThenLogsIn()
        {
            var home = await ShowAsync<HomePageViewModel>();
            var dialogs = new List<LoginToDeviceDialogViewModel>();
            var passwords = new Queue<string>(new[] { "wrong", "secret" });
            User.OnDialog = d =>
            {
                var login = (LoginToDeviceDialogViewModel)d;
                dialogs.Add(login);
                Assert.False(login.CanLogin);
                login.Host = UnitHost;
                login.Username = "admin";
                login.Password = passwords.Dequeue();
            };
            User.OnDialogAsync = PressLogin;
            User.Answer = MessageDialogButtons.Negative;

            await home.Connect();

            Assert.Equal("The username or password is not valid.", dialogs[0].ErrorMessage);
            Assert.IsType<DeviceDisconnectedWithReasonState>(Devices.DeviceContext.State);
            await home.Connect();
            Assert.Equal(DeviceState.LoggedIn, Devices.DeviceContext.DeviceState);
            Assert.Equal(new[] { "Window1", "Window2" }, Configurations.Configuration.Windows.Where(w => w.Canvas.Number == 1).Select(w => w.FullName));
            Assert.IsType<DashboardPageViewModel>(Presenter.Page);
        }

        /// <summary>
        /// The login dialog when the unit has no session free: it shows the refusal, and the program's disconnect
        /// reason keeps its message and cause. Stand-in: no session free.
        /// </summary>
        [Fact]
        public async Task LoginDialog_ReportsTooManyUsersLoggedIn()
        {
            Unit.Options.MaxSessions = 0;
            var home = await ShowAsync<HomePageViewModel>();
            LoginToDeviceDialogViewModel login = null;
            User.OnDialog = d =>
            {
                login = (LoginToDeviceDialogViewModel)d;
                login.Host = UnitHost;
                login.Username = "admin";
                login.Password = "secret";
            };
            User.OnDialogAsync = PressLogin;

            await home.Connect();

            Assert.Equal("Too many users are logged in to the device.", login.ErrorMessage);
            var state = Assert.IsType<DeviceDisconnectedWithReasonState>(Devices.DeviceContext.State);
            Assert.Equal("Too many users logged in\nToo many users are logged in to the device.", state.Description);
        }

        /// <summary>
        /// After logging in (the login dialog from the home page), a blank local configuration is read from the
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
            Assert.Equal("0", Unit.Value("Window1.Rotation"));

            User.Answer = MessageDialogButtons.FirstAuxiliary;
            await home.Connect();

            Assert.Equal("Loaded configuration", User.LastDialogTitle);
            Assert.Equal("90", Unit.Value("Window1.Rotation"));
        }

        /// <summary>
        /// Read again from the connect dialog (ConnectToDeviceDialogViewModel, Read) while logged in, the dashboard
        /// the first read landed on still shown: the unit's configuration replaces the one read first and the program
        /// stays connected. Stand-in: its windows.
        /// </summary>
        [Fact]
        public async Task ConnectDialog_ReadsTheUnitAgainAndStaysConnected()
        {
            await ConnectAndReadAsync("secret");
            Assert.IsType<DashboardPageViewModel>(Presenter.Page);
            var first = Configurations.Configuration;

            await ObjectCreator.CreateAndStart<ConnectToDeviceDialogViewModel>().ReadAsync();

            Assert.NotSame(first, Configurations.Configuration);
            Assert.Equal(new[] { "Window1", "Window2" }, Configurations.Configuration.Windows.Where(w => w.Canvas.Number == 1).Select(w => w.FullName));
            Assert.Equal(DeviceState.LoggedIn, Devices.DeviceContext.DeviceState);
        }

        /// <summary>
        /// Standby on (confirmed) and off from the main menu (MainMenuViewModel) while logged in. Stand-in:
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

            await Until(() => Unit.Value("System.StandbyMode") == "On" && system.StandbyMode == StandbyMode.On);
            menu.ToggleStandbyMode();
            await Until(() => Unit.Value("System.StandbyMode") == "Off" && system.StandbyMode == StandbyMode.Off);
            Assert.Equal(DeviceState.LoggedIn, Devices.DeviceContext.DeviceState);
        }

        /// <summary>
        /// Another client puts the unit in standby: the program is told, is disconnected for the standby (the user
        /// is told why) and shows the unit in standby. Once that client takes the unit out of standby, the program logs
        /// in again. Stand-in: System.StandbyMode, "SYSTEM POWER_MODE_CHANGED".
        /// </summary>
        [Fact]
        public async Task UnitPutInStandbyByAnotherClient_DisconnectsTheProgramUntilItResumes()
        {
            var devices = await TestProgram.LogInAsync("secret");
            var other = Unit.Open(_ => { });
            other.Handle("login(\"admin\",\"secret\")");

            other.Handle("System.StandbyMode = On");
            // The program leaves the logged-in state first, then shows the standby.
            await Until(() => devices.DeviceContext.State is DeviceDisconnectedWithReasonState { Reason: StandbyReason }
                && devices.DeviceContext.Device.Configuration.SystemSettings.StandbyMode == StandbyMode.On);
            await Until(() => User.LastDialogTitle == "Disconnected from your device");
            other.Handle("System.StandbyMode = Off");
            await TestProgram.LogInAsync("secret");

            Assert.Equal(DeviceState.LoggedIn, devices.DeviceContext.DeviceState);
        }

        /// <summary>
        /// The wall editor (WallEditorPageViewModel) after logging in, in immediate mode: a window's rotation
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

            await Until(() => Unit.Value("Window1.Rotation") == "90");
            await page.SaveLiveConfig();
            Assert.Equal("()", Unit.Value("System.SaveLiveConfig"));
        }

        /// <summary>
        /// On the unit as read, the wall editor's canvas takes an input (a free window of the unit) and its
        /// presets panel (VWPStoryboardsViewModel) adds a preset (a free one of the unit), both read back from the unit;
        /// the panel takes the unit's preset: the unit loads it and the panel marks it loaded on the unit's event.
        /// Stand-in: its free windows and presets, Stbd1 "Opening" on Canvas1, Preset.Current, Canvas1.StbdCurrent.
        /// </summary>
        [Fact]
        public async Task Presets_AddAWindowAndAPresetOnTheUnitAndTakeAPreset()
        {
            await LogInAsync();
            var wall = (await ShowAsync<WallEditorPageViewModel>()).CurrentVideoWall;
            var presets = wall.StoryboardsViewModel;
            presets.ViewAppeared();
            await wall.Inputs.Single(i => i.Item.FullName == "Slot1.In3").AddFlexibleWindow(null);
            User.OnDialog = d => ((AddEditPresetDialogViewModel)d).Name = "Closing";
            await presets.AddNewAsync();
            var opening = presets.StoryboardViewModels.Single(s => s.Storyboard.Name == "Opening");

            await presets.TakeAsync(opening);

            Assert.Equal(("1", "1"), (Unit.Value("Preset.Current"), Unit.Value("Canvas1.StbdCurrent")));
            await Until(() => opening.CurrentState == 1);
            await ObjectCreator.CreateAndStart<ConnectToDeviceDialogViewModel>().ReadAsync();
            var canvas = Configurations.Configuration.Canvases.Single(c => c.Number == 1);
            Assert.Contains(canvas.WindowList, w => w.Input.FullName == "Slot1.In3");
            Assert.Contains(Configurations.Configuration.Storyboards, s => s.Name == "Closing" && s.Canvas == canvas);
        }

        /// <summary>
        /// The dashboard (DashboardPageViewModel, the administrator's landing page), after an output was put on the
        /// canvas in the wall editor. In its immediate mode a window's new input goes at once, Take sends the rest, a
        /// window is highlighted and cut all to black blacks the canvas's output; set to synchronised, a new input waits
        /// for Take. Stand-in: Window1.Input, Slot2.Out1.CutToBlack.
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

            await source.SelectInput(source.Inputs.Single(i => i.Input.FullName == "Slot1.In3"));
            await dashboard.Take();
            dashboard.HighlightWindow(source);
            page.ToggleCutAllToBlack();

            Assert.Equal("Slot1.In3", Unit.Value("Window1.Input"));
            Assert.Equal(source.Window.Alias, dashboard.ActiveWindowAlias);
            Assert.True(page.IsCutAllToBlack);
            await Until(() => Unit.Value("Slot2.Out1.CutToBlack") == "On");
            page.IsInImmediateMode = false;
            await source.SelectInput(source.Inputs.Single(i => i.Input.FullName == "Slot1.In4"));
            Assert.Equal("Slot1.In3", Unit.Value("Window1.Input"));
            await dashboard.Take();
            Assert.Equal("Slot1.In4", Unit.Value("Window1.Input"));
        }

        #region Helpers

        /// <summary>
        /// The home page's Connect, the login dialog filled in with the stand-in's user, a blank configuration read
        /// from the unit.
        /// </summary>
        private async Task<HomePageViewModel> LogInAsync()
        {
            var home = await ShowAsync<HomePageViewModel>();
            User.OnDialog = d =>
            {
                if (d is LoginToDeviceDialogViewModel login)
                {
                    (login.Host, login.Username, login.Password) = (UnitHost, "admin", "secret");
                }
            };
            User.OnDialogAsync = PressLogin;
            await home.Connect();
            Assert.Equal(DeviceState.LoggedIn, Devices.DeviceContext.DeviceState);
            return await ShowAsync<HomePageViewModel>();
        }

        /// <summary>
        /// The login dialog's own button; left open (a wrong password), the dialog is answered with the double's answer.
        /// </summary>
        private static Task PressLogin(MessageDialogViewModel dialog) => dialog is LoginToDeviceDialogViewModel login ? login.LoginAsync(null) : Task.CompletedTask;

        #endregion
    }
}
