using System.Collections.ObjectModel;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Device;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Contexts;
using Panther.Core.Contexts.DeviceStates;
using Panther.Core.Contexts.DeviceStates.Reasons;
using Panther.Core.Devices;
using Panther.Core.Messaging;
using Panther.Core.Model;
using Panther.Core.Model.DragAndDrop;
using Panther.Core.Model.Playlists;
using Panther.Core.Networking;
using Panther.Core.Providers;
using Panther.Core.Services;
using Panther.Core.ViewModels;
using Panther.Core.ViewModels.Dialogs;
using Panther.Core.ViewModels.Dialogs.Mediabrowser.MediaProviderViewModels;
using Panther.Core.ViewModels.Dialogs.Playlists.PlayerStates;
using Panther.WPF.Networking;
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
        private readonly string _folder = Directory.CreateTempSubdirectory("jobs2u").FullName;
        private readonly Unit _unit = new(new UnitOptions { MediaSlot = 3 });
        private readonly UnitFiles _files;
        private readonly TcpLineServer _server;
        private readonly FtpServer _ftp;
        private readonly TestPresenter _presenter = new();
        private readonly TestInteractionService _user = new();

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
            TestProgram.Join(_user, _presenter, new TestApplicationService());
            Mvx.IoCProvider.RegisterSingleton<IEthernetConnection>(new EthernetConnection("127.0.0.1", _server.Port));
            ((FtpClientService)Resolve<IFtpClientService>()).Port = _ftp.Port;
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
        /// console log; the log is exported to the file chosen, then cleared. (Panther.WPF's console service
        /// moves the lines into its log through WPF's dispatcher, which Linux lacks: the reply is read from the lines
        /// the service is handed.)
        /// </summary>
        [Fact]
        public async Task Console_SendsACommandExportsTheLogAndClearsIt()
        {
            await ConnectAndReadAsync();
            var lines = new List<string>();
            using var token = Resolve<IMvxMessenger>().Subscribe<MessageProcessorConsoleMessage>(m => { lock (lines) lines.Add(m.ConsoleMessage); });
            var console = await TestProgram.ShowAsync<ConsoleViewModel>();

            console.Command = "System.SerialNumber";
            await console.SendCommand();
            _user.SaveFileName = Path.Combine(_folder, "console.txt");
            await console.ExportToLog();
            console.Command = "System.ModelNumber";
            await console.ClearLog();

            lock (lines) Assert.Contains(lines, l => l.EndsWith("<< System.SerialNumber = SN1000123"));
            Assert.True(File.Exists(_user.SaveFileName));
            Assert.Empty(Resolve<IConsoleMessageService>().ActualMessages);
            Assert.Equal("System.ModelNumber", console.Command);
        }

        /// <summary>
        /// 14.6: settings pages (SettingsPageViewModel) that show what was read from the unit and save edits back with
        /// the settings push: system information, time, users (a second user with a password), system services (SNMP on;
        /// the unit is to reboot later), front panel brightness and slot status (an input's alias, saved on the unit now).
        /// </summary>
        [Fact]
        public async Task Settings_SystemTimeUsersServicesFrontPanelAndSlotStatus_ReadFromTheUnitAndSavedBack()
        {
            await ConnectAndReadAsync();
            var settings = await ShowSettingsAsync();

            await OpenAsync(settings, SettingTypes.System);
            var system = settings.SystemInformationViewModel;
            Assert.Equal(("VPS10", "SN1000123", "1.4.2"), (system.ModelNumber, system.SerialNumber, system.FirmwareVersion));

            await OpenAsync(settings, SettingTypes.Time);
            var time = settings.TimeSettingsViewModel;
            Assert.Equal(new DateTime(2024, 5, 1, 12, 0, 0), time.NewTime);
            // The page reads the unit's clock again and then runs it: the user edits the time after that.
            await TestProgram.Until(() => time.CurrentTime > time.NewTime);
            time.NewTime = new DateTime(2025, 1, 2, 3, 4, 5);
            await time.Save();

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
            await slots.Apply();

            Assert.Equal(
                new[] { "2025/01/02 03:04:05", "operator", "op-pass1", "On", "wall", "80", "Camera" },
                new[] { "System.Time.CurrentTime", "System.Security.User1Username", "System.Security.User1Password", "System.Services.SNMP.Enabled", "System.Services.SNMP.Community", "FrontPanel.Backlight.Brightness", "Slot1.In1.Alias" }.Select(_unit.Value));
        }

        /// <summary>
        /// 14.6: the general page's factory reset (GeneralSettingsViewModel, FactoryResetDialogViewModel with every kind
        /// of data ticked): the unit's settings (here its name and a second user) go back to the factory's, the unit
        /// restarts, the program is disconnected for the reset and back on the home page.
        /// </summary>
        [Fact]
        public async Task Settings_GeneralFactoryResetClearsTheUnitAndReturnsHome()
        {
            lock (_unit.Lock)
            {
                _unit.State.Find("System").Set("UnitDescription", "Atrium left");
                _unit.State.Find("System.Security").Set("User1Username", "operator");
            }

            await ConnectAndReadAsync();
            var general = (await ShowSettingsAsync()).GeneralSettingsViewModel;
            Assert.Equal("Atrium left", general.DeviceName);

            await general.FactoryReset();

            Assert.True(general.FactoryResetSucceeded);
            Assert.Equal(("VPS10 stand-in", null), (_unit.Value("System.UnitDescription"), _unit.Value("System.Security.User1Username")));
            Assert.Equal("Factory Reset", _user.LastDialogTitle);
            Assert.IsType<HomePageViewModel>(_presenter.Page);
            var state = Assert.IsType<DeviceDisconnectedWithReasonState>(Devices.DeviceContext.State);
            Assert.IsType<FactoryResetReason>(state.Reason);
        }

        /// <summary>
        /// 14.6: the networking page (NetworkSettingsViewModel) shows the unit's address and, confirmed, gives it a
        /// static one: the unit stores it and restarts its network, the program disconnects and goes home.
        /// </summary>
        [Fact]
        public async Task Settings_NetworkingGivesTheUnitAStaticAddress()
        {
            await ConnectAndReadAsync();
            var settings = await ShowSettingsAsync();
            await OpenAsync(settings, SettingTypes.Networking);
            var network = settings.NetworkSettingsViewModel;
            Assert.Equal(NetworkConfiguration.DHCP, network.SelectedNetworkConfiguration);

            network.SelectedNetworkConfiguration = NetworkConfiguration.Static;
            network.IPAddress = "127.0.0.5";
            await network.Save();

            Assert.True(network.SaveNetworkSettingsSucceed);
            Assert.Equal(
                new[] { "127.0.0.5", "Off", "()" },
                new[] { "System.Comms.Ethernet.IPAddress", "System.Comms.Ethernet.DHCP.Enabled", "System.Comms.Ethernet.RestartEthernet" }.Select(_unit.Value));
            var state = Assert.IsType<DeviceDisconnectedWithReasonState>(Devices.DeviceContext.State);
            Assert.IsType<UserActionReason>(state.Reason);
            Assert.IsType<HomePageViewModel>(_presenter.Page);
        }

        /// <summary>
        /// 14.6: the EDID management page (EdidManagementViewModel) installs an EDID file through its dialog
        /// (InstallEdidDialogViewModel: FTP to media/edids, then the unit's InstallEdid) and lists it; removing it
        /// deletes the file from the unit, which no longer lists it.
        /// </summary>
        [Fact]
        public async Task Settings_EdidManagementInstallsListsAndRemovesAnEdid()
        {
            await ConnectAndReadAsync();
            var settings = await ShowSettingsAsync();
            await OpenAsync(settings, SettingTypes.EdidManagement);
            var page = settings.EdidManagementViewModel;
            var file = Path.Combine(_folder, "monitor1.edd");
            File.WriteAllBytes(file, Edid());
            _user.OnDialogAsync = async d =>
            {
                if (d is InstallEdidDialogViewModel install)
                {
                    install.EdidFilePath = file;
                    await install.StartInstall();
                }
            };

            await page.AddEdid();

            var listed = Assert.Single(page.Edids);
            Assert.Equal(("MONITOR1", "PAN"), (listed.Edid.EdidFileName, listed.Edid.Manufacturer));
            await listed.RemoveEdidAction();
            await TestProgram.Until(() => page.RemoveEdidSucceeded != null);
            Assert.True(page.RemoveEdidSucceeded, page.RemoveEdidFailedMessage);
            Assert.Empty(page.Edids);
            Assert.Empty(Directory.GetFiles(Path.Combine(_files.RootPath, UnitFiles.EdidFolder)));
            await TestProgram.Until(() => _unit.Value("EDID.MONITOR1.Name") == null);
        }

        /// <summary>
        /// 14.6: the system services page's SNMP part (SNMPSettingsViewModel) downloads the unit's MIB
        /// (snmp/pelbeTo.mib in its storage) over FTP into the folder chosen.
        /// </summary>
        [Fact]
        public async Task Settings_SystemServicesDownloadsTheMib()
        {
            Directory.CreateDirectory(Path.Combine(_files.RootPath, "snmp"));
            File.WriteAllText(Path.Combine(_files.RootPath, "snmp", "pelbeTo.mib"), "PELBETO-MIB DEFINITIONS ::= BEGIN END");
            await ConnectAndReadAsync();
            var settings = await ShowSettingsAsync();
            await OpenAsync(settings, SettingTypes.SystemServices);
            _user.DirectoryName = Directory.CreateDirectory(Path.Combine(_folder, "mib")).FullName;

            await settings.SystemServicesSettingsViewModel.SNMPSettingsViewModel.DownloadMIB();

            Assert.True(settings.SystemServicesSettingsViewModel.SNMPSettingsViewModel.DownloadSucceed);
            Assert.Equal("PELBETO-MIB DEFINITIONS ::= BEGIN END", File.ReadAllText(Path.Combine(_user.DirectoryName, "pelbeTo.mib")));
        }

        /// <summary>
        /// 14.6: the certificates page (CertificateSettingsViewModel) installs a user certificate through its dialog
        /// (InstallUserCertificateDialogViewModel: repacked under the unit's transfer key, FTP to media/certs, then the
        /// unit's UpdateCert), shows what the unit then reports of it, and switches it on (the unit to reboot later).
        /// </summary>
        [Fact]
        public async Task Settings_CertificatesInstallsAUserCertificateAndSwitchesItOn()
        {
            var file = Path.Combine(_folder, "wall.p12");
            using (var key = ECDsa.Create(ECCurve.NamedCurves.nistP256))
            using (var certificate = new CertificateRequest("CN=wall.example", key, HashAlgorithmName.SHA256).CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(1)))
            {
                File.WriteAllBytes(file, certificate.Export(X509ContentType.Pkcs12, "p12-pass"));
            }

            await ConnectAndReadAsync();
            var settings = await ShowSettingsAsync();
            await OpenAsync(settings, SettingTypes.Certificates);
            var page = settings.CertificateSettingsViewModel;
            _user.LoadFileName = file;
            page.OpenPkcs12File();
            page.Pkcs12Password = "p12-pass";
            _user.OnDialogAsync = async d => await ((InstallUserCertificateDialogViewModel)d).StartInstall();
            _user.Answer = MessageDialogButtons.FirstAuxiliary;

            await page.InstallUserCertificate();

            Assert.Equal("wall.example", page.UserCertificateName);
            _user.Answer = MessageDialogButtons.Negative;
            page.UserCertificateEnabled = true;
            await page.Save();
            Assert.True(page.SaveCertificateSettingsSucceed);
            Assert.Equal(("wall.example", "On"), (_unit.Value("System.Security.Certificates.User.Name"), _unit.Value("System.Security.Certificates.User.Enabled")));
        }

        /// <summary>
        /// 14.7: the login dialog's firmware update (LoginToDeviceDialogViewModel) logs in for the update and shows
        /// FirmwareUpdateDialogViewModel: the user picks the package and confirms; it is sent over FTP to the unit's
        /// UPDATE folder, the unit takes it and restarts with its version, and the dialog reports success.
        /// </summary>
        [Fact]
        public async Task FirmwareUpdate_SendsThePackagePickedAndTheUnitRestartsWithIt()
        {
            var package = Path.Combine(_folder, "VPS10-1.5.0.12.zip");
            File.WriteAllText(package, "package");
            var login = await ShowLoginDialogAsync();
            _user.LoadFileName = package;
            _user.Answer = MessageDialogButtons.Negative;
            string outcome = null;
            _user.OnDialogAsync = async d =>
            {
                var update = (FirmwareUpdateDialogViewModel)d;
                update.SelectUpdateFile();
                update.HasConfirmed = true;
                update.UpdateFirmware();
                await TestProgram.Until(() => update.UpdateStateMessage != "In progress");
                outcome = update.UpdateStateMessage + update.ErrorMessage;
            };

            await login.UpdateFirmware(null);

            Assert.Equal("", login.ErrorMessage ?? "");
            Assert.True(outcome == "Success", outcome);
            Assert.Equal("1.5.0.12", _unit.Value("System.SoftwareVersion"));
        }

        /// <summary>
        /// 14.8: a unit reporting a critical alert (System.Alerts) stops the read: the system alerts dialog
        /// (SystemAlertsDialogViewModel) lists the alerts, the user restarts the unit from it and is disconnected.
        /// </summary>
        [Fact]
        public async Task SystemAlerts_ACriticalAlertIsShownAndTheUnitRestartedFromIt()
        {
            lock (_unit.Lock)
            {
                _unit.State.Find("System").Set("Alerts", "Critical_FF,Warning_Odd", true);
            }

            SystemAlertsDialogViewModel alerts = null;
            _user.OnDialog = d => alerts = d as SystemAlertsDialogViewModel ?? alerts;

            await ConnectAndReadAsync();

            await TestProgram.Until(() => Devices.DeviceContext.State is DeviceDisconnectedWithReasonState);
            Assert.True(alerts.HasCriticalError);
            Assert.Equal(new[] { "Critical_FF", "Unknown" }, alerts.SystemAlertErrors.Select(e => e.Error));
            await TestProgram.Until(() => _files.IsRestarting);
        }

        /// <summary>
        /// 14.8: reading a unit whose preset animates a window but has no window fade-to-black keyframe asks to migrate
        /// (MigrationDialogViewModel through the product's migration provider); migrating backs the unit up, adds the
        /// keyframe, sends it and saves.
        /// </summary>
        [Fact]
        public async Task Migration_AddsTheMissingFadeToBlackKeyframeOnTheUnit()
        {
            lock (_unit.Lock)
            {
                _unit.State.Find("Stbd1.Kfrms").Set("Kfrm1", "(Window1.Rotation,0,170,Linear)");
            }

            // The user reads the dialog while the read finishes.
            _user.OnDialogAsync = d => TestProgram.Until(() => Devices.DeviceContext.DeviceState == DeviceState.LoggedIn);

            await ConnectAndReadAsync();

            await TestProgram.Until(() => _user.DialogTitles.Contains("Migration completed"));
            Assert.Contains("Migration required", _user.DialogTitles);
            Assert.Contains(UnitValues("Stbd1.Kfrms"), v => v.StartsWith("(Window1.FTB,"));
            Assert.Equal(("()", "()"), (_unit.Value("System.BackupToSDCard"), _unit.Value("System.SaveAllSettings")));
        }

        /// <summary>
        /// 14.8: linking slot 1's inputs 2x2 in the wall editor's source linking panel (SourceLinkViewModel) finds the
        /// window shown from its second input; the clean-up dialog (SourceLinkingCleanUpDialogViewModel) names it and,
        /// applied, it is removed and the link set on the unit.
        /// </summary>
        [Fact]
        public async Task SourceLinking_CleanUpRemovesTheWindowsOnLinkedInputs()
        {
            await ConnectAndReadAsync();
            var wall = (await TestProgram.ShowAsync<WallEditorPageViewModel>()).CurrentVideoWall;
            var sourceLink = wall.SourceLinkViewModel;
            await sourceLink.ShowSourceLinkAsync();
            var slot = sourceLink.SourceLinkSlotViewModels.Single(s => s.Card.Slot.Number == 1);
            slot.SelectedTileOption = slot.TileOptions.Single(t => t.Name == "2x2");
            SourceLinkingCleanUpDialogViewModel cleanUp = null;
            _user.OnDialog = d => cleanUp = d as SourceLinkingCleanUpDialogViewModel ?? cleanUp;

            await sourceLink.AcceptAsync();

            Assert.Equal("Canvas1 : Window2", cleanUp.WindowsToRemove.Trim());
            Assert.Equal(new[] { "Window1" }, wall.WallCanvas.WindowList.Select(w => w.FullName));
            await TestProgram.Until(() => _unit.Value("Slot1.In1.TileX") == "2" && _unit.Value("Slot1.In1.TileY") == "2");
            await TestProgram.Until(() => _unit.Value("Window2.Canvas") == "NULL");
        }

        /// <summary>
        /// 14.1: the manage playlists dialog (ManagePlaylistsDialogViewModel) of the media card's first player (stand-in
        /// with a media card in slot 3): two IP streams are added under IP streams and dropped into the play queue
        /// (ActiveQueueViewModel), which plays and skips (a live stream does not pause), loses its first item, is saved
        /// as a playlist and cleared (which stops it).
        /// </summary>
        [Fact]
        public async Task PlayQueue_QueuesPlaysRemovesSavesAsPlaylistAndClears()
        {
            await ConnectAndReadAsync();
            var channel = (Media4KInputConnector)Configuration.Slots.Single(s => s.Number == 3).Card.GetConnectors().First();
            var dialog = ObjectCreator.CreateAndStart<ManagePlaylistsDialogViewModel>(new { channel });
            var queue = dialog.ActiveQueueViewModel;
            var streams = dialog.MediaBrowser.ProvidersViewModels.OfType<IPStreamsMediaProviderViewModel>().Single();
            dialog.MediaBrowser.SelectedItem = streams;
            foreach (var (name, url) in new[] { ("Lobby", "rtsp://127.0.0.1/lobby"), ("Roof", "rtsp://127.0.0.1/roof") })
            {
                _user.OnDialog = d => ((AddEditIPStreamDialogViewModel)d).Name = name;
                _user.OnDialog += d => ((AddEditIPStreamDialogViewModel)d).URL = url;
                await streams.AddIPStream();
                queue.PreviewDropCommand.Execute(new ActiveQueueDropContext { ActiveQueueItem = streams.SelectedItem as IPlaylistDroppableItem, InsertIndex = queue.ActiveQueue.Items.Count, PlaylistItemDragBehviour = PlaylistItemDragBehviour.Insert });
                await TestProgram.Until(() => queue.ActiveQueue.Items.Any(i => i.Name == name));
            }

            await queue.ActiveQueuePlay();
            await queue.ActiveQueueNext();
            // A live stream does not pause.
            await queue.ActiveQueuePause();
            Assert.Equal(PlayerState.Playing, queue.PlayerContext.State.PlayerState);
            queue.SelectedItems = new ObservableCollection<IActiveQueueItem> { queue.ActiveQueue.Items.First() };
            await queue.ActiveQueueRemoveItem();
            await TestProgram.Until(() => queue.ActiveQueue.Items.Count == 1);
            _user.OnDialog = d => ((SaveQueueAsPlaylistDialogViewModel)d).Name = "Rooftop";
            await queue.ActiveQueueSaveAsPlaylist();
            await TestProgram.Until(() => _unit.Value("Playlists.Playlist1.Name") == "Rooftop" && UnitValues("Playlists.Playlist1.Items").Count == 1);
            await queue.ActiveQueueClearQueue();

            await TestProgram.Until(() => queue.ActiveQueue.Items.Count == 0);
            Assert.Equal(("Lobby", "Roof"), (_unit.Value("IPStreams.Stream1.Name"), _unit.Value("IPStreams.Stream2.Name")));
            Assert.StartsWith("1,\"Roof\"", UnitValues("Playlists.Playlist1.Items").Single());
            Assert.Empty(UnitValues("Slot3.In1.QueueItems"));
            Assert.Equal(new[] { "()", "()", null, "()" }, new[] { "Play", "SkipForward", "Pause", "Stop" }.Select(m => _unit.Value("Slot3.In1.ActiveQueue." + m)));
        }

        #region Helpers

        private List<string> UnitValues(string path)
        {
            lock (_unit.Lock)
            {
                return _unit.State.Find(path).Children.Select(c => c.Value).ToList();
            }
        }

        /// <summary>
        /// The login dialog as DeviceManagerService opens it, for the stand-in's host; the discovery it starts asks
        /// loopback only.
        /// </summary>
        private async Task<LoginToDeviceDialogViewModel> ShowLoginDialogAsync()
        {
            await TestProgram.Until(() => Configuration != null);
            var discovery = Resolve<IDeviceDiscoveryService>().DeviceManager;
            discovery.BroadcastAddress = IPAddress.Loopback;
            discovery.Port = _server.Port;
            var login = ObjectCreator.CreateAndStart<LoginToDeviceDialogViewModel>(new { host = TestProgram.UnitHost, isSecureConnection = false });
            // What the user types.
            (login.Host, login.Username, login.Password) = (TestProgram.UnitHost, "admin", "admin");
            return login;
        }

        /// <summary>An EDID base block: manufacturer PAN, checksum made to fit.</summary>
        private static byte[] Edid()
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

        private async Task<SettingsPageViewModel> ShowSettingsAsync()
        {
            await Resolve<IMvxNavigationService>().Navigate<SettingsPageViewModel, SettingMenu>(new SettingMenu { SettingType = SettingTypes.General });
            return Assert.IsType<SettingsPageViewModel>(_presenter.Page);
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
            await TestProgram.LogInAsync("admin");
            await ObjectCreator.CreateAndStart<ConnectToDeviceDialogViewModel>().ReadAsync();
        }

        #endregion
    }
}
