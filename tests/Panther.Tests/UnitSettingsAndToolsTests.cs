using System.Collections.ObjectModel;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Device;
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Contexts;
using Panther.Core.Contexts.DeviceStates;
using Panther.Core.Contexts.DeviceStates.Reasons;
using Panther.Core.Devices.Controllers;
using Panther.Core.Messaging;
using Panther.Core.Model;
using Panther.Core.Model.DragAndDrop;
using Panther.Core.Model.Playlists;
using Panther.Core.Providers;
using Panther.Core.Resources;
using Panther.Core.Services;
using Panther.Core.Services.Debugging;
using Panther.Core.ViewModels;
using Panther.Core.ViewModels.Dialogs;
using Panther.Core.ViewModels.Dialogs.Mediabrowser.MediaProviderViewModels;
using Panther.Core.ViewModels.Dialogs.Playlists.PlayerStates;
using Panther.WPF.Services.Debugging;
using Xunit;
using static Panther.Tests.TestProgram;

namespace Panther.Tests
{
    /// <summary>
    /// Settings pages and tools on the unit: the view models the program shows, joined as the core App and the launcher's vendor
    /// join them, logged in to the stand-in unit (command port, FTP storage) on loopback. The platform's parts are test
    /// doubles: presenter, interaction (the user) and application service.
    /// </summary>
    [Collection("Mvx.IoCProvider")]
    public class UnitSettingsAndToolsTests : DeviceTestBase
    {
        public UnitSettingsAndToolsTests() : base(new UnitOptions { MediaSlot = 3 })
        {
        }

        private static T Resolve<T>() where T : class => Mvx.IoCProvider.Resolve<T>();

        /// <summary>
        /// The console page (ConsoleViewModel) sends the typed command to the unit and its reply goes to the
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
            var console = await ShowAsync<ConsoleViewModel>();

            console.Command = "System.SerialNumber";
            await console.SendCommand();
            console.Command = "#preset clone 1";
            await console.SendCommand();
            lock (lines) Assert.Contains("#preset clone 1 has an invalid storyboard number or count", lines);
            User.SaveFileName = Path.Combine(Folder, "console.txt");
            await console.ExportToLog();
            console.Command = "System.ModelNumber";
            await console.ClearLog();

            lock (lines) Assert.Contains(lines, l => l.EndsWith("<< System.SerialNumber = SN1000123"));
            Assert.True(File.Exists(User.SaveFileName));
            Assert.Empty(Resolve<IConsoleMessageService>().ActualMessages);
            Assert.Equal("System.ModelNumber", console.Command);
        }

        /// <summary>
        /// Settings pages (SettingsPageViewModel) that show what was read from the unit and save edits back with
        /// the settings push: general (the unit's name), system information, time (the clock and the NTP server), users
        /// (a second user with a password), system services (SNMP on; the unit is to reboot later), network clients (the
        /// FTP client), front panel brightness and slot status (an input's alias, saved on the unit now).
        /// </summary>
        [Fact]
        public async Task Settings_ReadFromTheUnitAndSavedBack()
        {
            await ConnectAndReadAsync();
            var settings = await ShowSettingsAsync();

            var general = settings.GeneralSettingsViewModel;
            Assert.Equal(Unit.Value("System.UnitDescription"), general.DeviceName);
            general.DeviceName = "Atrium left";
            await general.Save();

            await settings.PickAsync(SettingTypes.System);
            var system = settings.SystemInformationViewModel;
            Assert.Equal(("VPS10", "SN1000123", "1.4.2"), (system.ModelNumber, system.SerialNumber, system.FirmwareVersion));

            await settings.PickAsync(SettingTypes.Time);
            var time = settings.TimeSettingsViewModel;
            Assert.Equal(new DateTime(2024, 5, 1, 12, 0, 0), time.NewTime);
            // The page reads the unit's clock again and then runs it: the user edits the time after that.
            await Until(() => time.CurrentTime > time.NewTime);
            time.NewTime = new DateTime(2025, 1, 2, 3, 4, 5);
            time.NtpIpAddress = "127.0.0.2";
            await time.Save();

            await settings.PickAsync(SettingTypes.Users);
            var users = settings.UserSettingsViewModel;
            Assert.Equal("admin", users.AdminUsername);
            users.User1Password = "abc";
            users.User1ConfirmPassword = "abc";
            Assert.True(users.HasErrors);
            users.User1Username = "operator";
            users.User1Password = "op-pass1";
            users.User1ConfirmPassword = "op-pass1";
            await users.Save();

            await settings.PickAsync(SettingTypes.SystemServices);
            var services = settings.SystemServicesSettingsViewModel;
            services.SNMPSettingsViewModel.Enabled = true;
            services.SNMPSettingsViewModel.Community = "wall";
            User.Answer = MessageDialogButtons.Negative;
            await services.Save();
            User.Answer = MessageDialogButtons.Affirmative;

            await settings.PickAsync(SettingTypes.NetworkClients);
            var clients = settings.NetworkClientsSettingsViewModel;
            clients.FtpIpAddress = "127.0.0.3";
            clients.FtpUsername = "uploader";
            await clients.Save();

            await settings.PickAsync(SettingTypes.FrontPanelSettings);
            var frontPanel = settings.FrontPanelSettingsViewModel;
            frontPanel.Backlight.Brightness = 80;
            await frontPanel.SaveSaveFrontPanelSettingsAsync();

            await settings.PickAsync(SettingTypes.SlotStatus);
            var slots = settings.SlotStatusViewModel;
            slots.Inputs.First(i => i.FullName == "Slot1.In1").Alias = "Camera";
            await slots.Apply();

            Assert.Equal(
                new[] { "Atrium left", "2025/01/02 03:04:05", "127.0.0.2", "operator", "op-pass1", "On", "wall", "127.0.0.3", "uploader", "80", "Camera" },
                new[] { "System.UnitDescription", "System.Time.CurrentTime", "System.Time.NTP.IPAddress", "System.Security.User1Username", "System.Security.User1Password", "System.Services.SNMP.Enabled", "System.Services.SNMP.Community", "System.Clients.Ftp.IPAddress", "System.Clients.Ftp.User", "FrontPanel.Backlight.Brightness", "Slot1.In1.Alias" }.Select(Unit.Value));
        }

        /// <summary>
        /// The general page's factory reset (GeneralSettingsViewModel, FactoryResetDialogViewModel with every kind
        /// of data ticked): the unit's settings (here its name and a second user) go back to the factory's, the unit
        /// restarts, the program is disconnected for the reset and back on the home page.
        /// </summary>
        [Fact]
        public async Task Settings_GeneralFactoryResetClearsTheUnitAndReturnsHome()
        {
            lock (Unit.Lock)
            {
                Unit.State.Find("System").Set("UnitDescription", "Atrium left");
                Unit.State.Find("System.Security").Set("User1Username", "operator");
            }

            await ConnectAndReadAsync();
            var general = (await ShowSettingsAsync()).GeneralSettingsViewModel;
            Assert.Equal("Atrium left", general.DeviceName);

            await general.FactoryReset();

            Assert.True(general.FactoryResetSucceeded);
            Assert.Equal(("VPS10 stand-in", null), (Unit.Value("System.UnitDescription"), Unit.Value("System.Security.User1Username")));
            Assert.Equal("Factory Reset", User.LastDialogTitle);
            Assert.IsType<HomePageViewModel>(Presenter.Page);
            var state = Assert.IsType<DeviceDisconnectedWithReasonState>(Devices.DeviceContext.State);
            Assert.IsType<FactoryResetReason>(state.Reason);
        }

        /// <summary>
        /// The networking page (NetworkSettingsViewModel) shows the unit's address and, confirmed, gives it a
        /// static one: the unit stores it and restarts its network, the program disconnects and goes home. Read back,
        /// the page and the unit's discovery reply show it static.
        /// </summary>
        [Fact]
        public async Task Settings_NetworkingGivesTheUnitAStaticAddress()
        {
            using var responder = new DiscoveryResponder(Unit, Files, IPAddress.Loopback, 0, Server.Port);
            responder.Start();
            await ConnectAndReadAsync();
            var settings = await ShowSettingsAsync(pick: SettingTypes.Networking);
            var network = settings.NetworkSettingsViewModel;
            Assert.Equal(NetworkConfiguration.DHCP, network.SelectedNetworkConfiguration);

            network.SelectedNetworkConfiguration = NetworkConfiguration.Static;
            network.IPAddress = "127.0.0.5";
            await network.Save();

            Assert.True(network.SaveNetworkSettingsSucceed);
            Assert.Equal(
                new[] { "127.0.0.5", "Off", "()" },
                new[] { "System.Comms.Ethernet.IPAddress", "System.Comms.Ethernet.DHCP.Enabled", "System.Comms.Ethernet.RestartEthernet" }.Select(Unit.Value));
            var state = Assert.IsType<DeviceDisconnectedWithReasonState>(Devices.DeviceContext.State);
            Assert.IsType<UserActionReason>(state.Reason);
            Assert.IsType<HomePageViewModel>(Presenter.Page);
            await ConnectAndReadAsync();
            Assert.Equal(NetworkConfiguration.Static, (await ShowSettingsAsync(pick: SettingTypes.Networking)).NetworkSettingsViewModel.SelectedNetworkConfiguration);
            var discovery = Resolve<IDeviceDiscoveryService>().DeviceManager;
            discovery.Port = responder.Port;
            discovery.BeginDeviceManagement();
            await Until(() => Application.Devices.Count > 0);
            Assert.False(Application.Devices.Single().DhcpEnabled);
        }

        /// <summary>
        /// The EDID management page (EdidManagementViewModel) installs an EDID file through its dialog
        /// (InstallEdidDialogViewModel: FTP to media/edids, then the unit's InstallEdid) and lists it; removing it
        /// deletes the file from the unit, which no longer lists it.
        /// </summary>
        [Fact]
        public async Task Settings_EdidManagementInstallsListsAndRemovesAnEdid()
        {
            await ConnectAndReadAsync();
            var settings = await ShowSettingsAsync(pick: SettingTypes.EdidManagement);
            var page = settings.EdidManagementViewModel;
            var file = Path.Combine(Folder, "monitor1.edd");
            File.WriteAllBytes(file, Edid());
            User.OnDialogAsync = async d =>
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
            await Until(() => page.RemoveEdidSucceeded != null);
            Assert.True(page.RemoveEdidSucceeded, page.RemoveEdidFailedMessage);
            Assert.Empty(page.Edids);
            Assert.Empty(Directory.GetFiles(Path.Combine(Files.RootPath, UnitFiles.EdidFolder)));
            await Until(() => Unit.Value("EDID.MONITOR1.Name") == null);
        }

        /// <summary>
        /// The system services page's SNMP part (SNMPSettingsViewModel) downloads the unit's MIB
        /// (snmp/pelbeTo.mib in its storage) over FTP into the folder chosen.
        /// </summary>
        [Fact]
        public async Task Settings_SystemServicesDownloadsTheMib()
        {
            Directory.CreateDirectory(Path.Combine(Files.RootPath, "snmp"));
            File.WriteAllText(Path.Combine(Files.RootPath, "snmp", "pelbeTo.mib"), "PELBETO-MIB DEFINITIONS ::= BEGIN END");
            await ConnectAndReadAsync();
            var settings = await ShowSettingsAsync(pick: SettingTypes.SystemServices);
            User.DirectoryName = Directory.CreateDirectory(Path.Combine(Folder, "mib")).FullName;

            await settings.SystemServicesSettingsViewModel.SNMPSettingsViewModel.DownloadMIB();

            Assert.True(settings.SystemServicesSettingsViewModel.SNMPSettingsViewModel.DownloadSucceed);
            Assert.Equal("PELBETO-MIB DEFINITIONS ::= BEGIN END", File.ReadAllText(Path.Combine(User.DirectoryName, "pelbeTo.mib")));
        }

        /// <summary>
        /// The system services page can save an SNMP manager subnet of any prefix length from 0 to 32, and of no
        /// other.
        /// </summary>
        [Fact]
        public async Task Settings_SnmpSubnetTakesEveryPrefixLengthUpTo32()
        {
            await ConnectAndReadAsync();
            var services = (await ShowSettingsAsync(pick: SettingTypes.SystemServices)).SystemServicesSettingsViewModel;
            var snmp = services.SNMPSettingsViewModel;
            var accepted = new[] { 0, 4, 9, 10, 32, 33 }.Where(prefix => { snmp.Subnet = $"10.0.0.0/{prefix}"; return services.CanExecuteSave; });
            Assert.Equal(new[] { 0, 4, 9, 10, 32 }, accepted);
        }

        /// <summary>
        /// The certificates page (CertificateSettingsViewModel) installs a user certificate through its dialog
        /// (InstallUserCertificateDialogViewModel: repacked under the unit's transfer key, FTP to media/certs, then the
        /// unit's UpdateCert), shows what the unit then reports of it, and switches it on (the unit to reboot later).
        /// </summary>
        [Fact]
        public async Task Settings_CertificatesInstallsAUserCertificateAndSwitchesItOn()
        {
            var file = Path.Combine(Folder, "wall.p12");
            using (var key = ECDsa.Create(ECCurve.NamedCurves.nistP256))
            using (var certificate = new CertificateRequest("CN=wall.example", key, HashAlgorithmName.SHA256).CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(1)))
            {
                File.WriteAllBytes(file, certificate.Export(X509ContentType.Pkcs12, "p12-pass"));
            }

            await ConnectAndReadAsync();
            var settings = await ShowSettingsAsync(pick: SettingTypes.Certificates);
            var page = settings.CertificateSettingsViewModel;
            User.LoadFileName = file;
            page.OpenPkcs12File();
            page.Pkcs12Password = "p12-pass";
            User.OnDialogAsync = async d => await ((InstallUserCertificateDialogViewModel)d).StartInstall();
            User.Answer = MessageDialogButtons.FirstAuxiliary;

            await page.InstallUserCertificate();

            Assert.Equal("wall.example", page.UserCertificateName);
            User.Answer = MessageDialogButtons.Negative;
            page.UserCertificateEnabled = true;
            await page.Save();
            Assert.True(page.SaveCertificateSettingsSucceed);
            Assert.Equal(("wall.example", "On"), (Unit.Value("System.Security.Certificates.User.Name"), Unit.Value("System.Security.Certificates.User.Enabled")));
        }

        /// <summary>
        /// The login dialog's firmware update (LoginToDeviceDialogViewModel) logs in for the update and shows
        /// FirmwareUpdateDialogViewModel: the user picks the package and confirms; it is sent over FTP to the unit's
        /// UPDATE folder, the unit takes it and restarts with its version, and the dialog reports success.
        /// </summary>
        [Fact]
        public async Task FirmwareUpdate_SendsThePackagePickedAndTheUnitRestartsWithIt()
        {
            var package = Path.Combine(Folder, "VPS10-1.5.0.12.zip");
            File.WriteAllText(package, "package");
            var login = ObjectCreator.CreateAndStart<LoginToDeviceDialogViewModel>(new { host = UnitHost, isSecureConnection = false });
            // What the user types.
            (login.Host, login.Username, login.Password) = (UnitHost, "admin", "admin");
            User.LoadFileName = package;
            User.Answer = MessageDialogButtons.Negative;
            string outcome = null;
            User.OnDialogAsync = async d =>
            {
                var update = (FirmwareUpdateDialogViewModel)d;
                update.SelectUpdateFile();
                update.HasConfirmed = true;
                // A first try with a wrong password fails; the user tries again.
                update.Password = "wrong";
                update.UpdateFirmware();
                await Until(() => update.UpdateStateMessage == "Failed");
                update.Password = "admin";
                update.UpdateFirmware();
                await Until(() => update.UpdateStateMessage != "In progress");
                outcome = update.UpdateStateMessage + update.ErrorMessage;
            };

            await login.UpdateFirmware(null);

            Assert.Equal("", login.ErrorMessage ?? "");
            Assert.True(outcome == "Success", outcome);
            Assert.Equal("1.5.0.12", Unit.Value("System.SoftwareVersion"));
            // The restart while logged in for the update disconnects for the update.
            await Until(() => Devices.DeviceContext.State is DeviceDisconnectedWithReasonState { Reason: FirmwareUpdateReason });
        }

        /// <summary>
        /// A unit reporting a critical alert (System.Alerts) stops the read: the system alerts dialog
        /// (SystemAlertsDialogViewModel) lists the alerts, the user restarts the unit from it and is disconnected.
        /// </summary>
        [Fact]
        public async Task SystemAlerts_ACriticalAlertIsShownAndTheUnitRestartedFromIt()
        {
            SetAlerts("Critical_FF,Warning_Odd");
            SystemAlertsDialogViewModel alerts = null;
            User.OnDialog = d =>
            {
                alerts = d as SystemAlertsDialogViewModel ?? alerts;
                // The busy unit has not yet answered a read of the program when the user presses "Restart device".
                using var busy = new SemaphoreSlim(0);
                _ = Task.Run(() => { lock (Unit.Lock) { busy.Release(); Thread.Sleep(500); } });
                busy.Wait();
                _ = Devices.DeviceContext.Device.Controllers.Get<ISystemController>().GetAPIVersion();
            };

            await ConnectAndReadAsync();

            await Until(() => Devices.DeviceContext.State is DeviceDisconnectedWithReasonState);
            Assert.True(alerts.HasCriticalError);
            Assert.Equal(new[] { "Critical_FF", "Unknown" }, alerts.SystemAlertErrors.Select(e => e.Error));
            await Until(() => Files.IsRestarting);
        }

        /// <summary>
        /// An alert that is not critical is shown explained (to dismiss) while the read goes on.
        /// </summary>
        [Fact]
        public async Task SystemAlerts_AnAlertThatIsNotCriticalIsShownAndTheReadGoesOn()
        {
            SetAlerts("Error_FF");
            SystemAlertsDialogViewModel shown = null;
            User.OnDialog = d => shown ??= d as SystemAlertsDialogViewModel;
            User.Answer = MessageDialogButtons.Negative;

            await ConnectAndReadAsync();

            var alert = Assert.Single(shown.SystemAlertErrors);
            Assert.Equal(("Error_FF", LocalStrings.SystemAlert_Error_FF), (alert.Error, alert.Message));
            Assert.False(shown.HasCriticalError);
            Assert.Equal(DeviceState.LoggedIn, Devices.DeviceContext.DeviceState);
        }

        /// <summary>
        /// Reading a unit whose preset animates a window but has no window fade-to-black keyframe asks to migrate
        /// (MigrationDialogViewModel through the product's migration provider); migrating backs the unit up, adds the
        /// keyframe, sends it and saves.
        /// </summary>
        [Fact]
        public async Task Migration_AddsTheMissingFadeToBlackKeyframeOnTheUnit()
        {
            lock (Unit.Lock)
            {
                Unit.State.Find("Stbd1.Kfrms").Set("Kfrm1", "(Window1.Rotation,0,170,Linear)");
            }

            // The user reads the dialog while the read finishes.
            User.OnDialogAsync = d => Until(() => Devices.DeviceContext.DeviceState == DeviceState.LoggedIn);

            await ConnectAndReadAsync();

            await Until(() => User.DialogTitles.Contains("Migration completed"));
            Assert.Contains("Migration required", User.DialogTitles);
            Assert.Contains(Unit.Values("Stbd1.Kfrms"), v => v.StartsWith("(Window1.FTB,"));
            Assert.True(File.Exists(Path.Combine(Files.RootPath, UnitFiles.BackupFile)));
            Assert.Equal("()", Unit.Value("System.SaveAllSettings"));
        }

        /// <summary>
        /// Linking slot 1's inputs 2x2 in the wall editor's source linking panel (SourceLinkViewModel) finds the
        /// window shown from its second input; the clean-up dialog (SourceLinkingCleanUpDialogViewModel) names it and,
        /// applied, it is removed and the link set on the unit.
        /// </summary>
        [Fact]
        public async Task SourceLinking_CleanUpRemovesTheWindowsOnLinkedInputs()
        {
            await ConnectAndReadAsync();
            var wall = (await ShowAsync<WallEditorPageViewModel>()).CurrentVideoWall;
            var sourceLink = wall.SourceLinkViewModel;
            await sourceLink.ShowSourceLinkAsync();
            var slot = sourceLink.SourceLinkSlotViewModels.Single(s => s.Card.Slot.Number == 1);
            slot.SelectedTileOption = slot.TileOptions.Single(t => t.Name == "2x2");
            SourceLinkingCleanUpDialogViewModel cleanUp = null;
            User.OnDialog = d => cleanUp = d as SourceLinkingCleanUpDialogViewModel ?? cleanUp;

            await sourceLink.AcceptAsync();

            Assert.Equal("Canvas1 : Window2", cleanUp.WindowsToRemove.Trim());
            Assert.True(cleanUp.ShowWindowsToRemove);
            Assert.Equal(new[] { "Window1" }, wall.WallCanvas.WindowList.Select(w => w.FullName));
            await Until(() => Unit.Value("Slot1.In1.TileX") == "2" && Unit.Value("Slot1.In1.TileY") == "2");
            await Until(() => Unit.Value("Window2.Canvas") == "NULL");
        }

        /// <summary>
        /// On a unit, the image upload dialog (which an image label's "upload images" opens) puts the images the
        /// user picks into the unit's storage over FTP. (The stand-in's pulled configuration has no free label slot to
        /// start an image label from, and its image list does not follow the storage.)
        /// </summary>
        [Fact]
        public async Task ImageUpload_PutsThePickedImagesOnTheUnit()
        {
            await ConnectAndReadAsync();
            var image = Path.Combine(Folder, "logo.png");
            File.WriteAllBytes(image, new byte[] { 0x89, 0x50, 0x4E, 0x47 });
            User.LoadFileNames = new[] { image };
            using var upload = ObjectCreator.CreateAndStart<UploadMediaDialogViewModel>();

            upload.SelectImages();
            await upload.AffirmativeAsync();

            Assert.True(File.Exists(Path.Combine(Files.RootPath, "media", "images", "logo.png")));
        }

        /// <summary>
        /// The manage playlists dialog (ManagePlaylistsDialogViewModel) of the media card's first player (stand-in
        /// with a media card in slot 3): two IP streams are added under IP streams and dropped into the play queue
        /// (ActiveQueueViewModel), which plays and skips (a live stream does not pause), loses its first item, is saved
        /// as a playlist and cleared (which stops it).
        /// </summary>
        [Fact]
        public async Task PlayQueue_QueuesPlaysRemovesSavesAsPlaylistAndClears()
        {
            await ConnectAndReadAsync();
            var channel = (Media4KInputConnector)Configurations.Configuration.Slots.Single(s => s.Number == 3).Card.GetConnectors().First();
            var dialog = ObjectCreator.CreateAndStart<ManagePlaylistsDialogViewModel>(new { channel });
            var queue = dialog.ActiveQueueViewModel;
            var streams = dialog.MediaBrowser.ProvidersViewModels.OfType<IPStreamsMediaProviderViewModel>().Single();
            dialog.MediaBrowser.SelectedItem = streams;
            foreach (var (name, url) in new[] { ("Lobby", "rtsp://127.0.0.1/lobby"), ("Roof", "rtsp://127.0.0.1/roof") })
            {
                User.OnDialog = d => ((AddEditIPStreamDialogViewModel)d).Name = name;
                User.OnDialog += d => ((AddEditIPStreamDialogViewModel)d).URL = url;
                await streams.AddIPStream();
                queue.PreviewDropCommand.Execute(new ActiveQueueDropContext { ActiveQueueItem = streams.SelectedItem as IPlaylistDroppableItem, InsertIndex = queue.ActiveQueue.Items.Count, PlaylistItemDragBehviour = PlaylistItemDragBehviour.Insert });
                await Until(() => queue.ActiveQueue.Items.Any(i => i.Name == name));
            }

            await queue.ActiveQueuePlay();
            await queue.ActiveQueueNext();
            // A live stream does not pause.
            await queue.ActiveQueuePause();
            Assert.Equal(PlayerState.Playing, queue.PlayerContext.State.PlayerState);
            queue.SelectedItems = new ObservableCollection<IActiveQueueItem> { queue.ActiveQueue.Items.First() };
            await queue.ActiveQueueRemoveItem();
            await Until(() => queue.ActiveQueue.Items.Count == 1);
            User.OnDialog = d => ((SaveQueueAsPlaylistDialogViewModel)d).Name = "Rooftop";
            await queue.ActiveQueueSaveAsPlaylist();
            await Until(() => Unit.Value("Playlists.Playlist1.Name") == "Rooftop" && Unit.Values("Playlists.Playlist1.Items").Count == 1);
            await queue.ActiveQueueClearQueue();

            await Until(() => queue.ActiveQueue.Items.Count == 0);
            Assert.Equal(("Lobby", "Roof"), (Unit.Value("IPStreams.Stream1.Name"), Unit.Value("IPStreams.Stream2.Name")));
            Assert.StartsWith("1,\"Roof\"", Unit.Values("Playlists.Playlist1.Items").Single());
            Assert.Empty(Unit.Values("Slot3.In1.QueueItems"));
            Assert.Equal(new[] { "()", "()", null, "()" }, new[] { "Play", "SkipForward", "Pause", "Stop" }.Select(m => Unit.Value("Slot3.In1.ActiveQueue." + m)));
        }

        /// <summary>
        /// The information pages read from the unit: system health (SystemHealthViewModel, in the menu for a VPS10)
        /// polls the unit's fan and sensor readings while it is shown and stops when left; constraints
        /// (ConstraintsViewModel) shows the model's limits with the canvases and presets the unit reports.
        /// </summary>
        [Fact]
        public async Task Settings_SystemHealthPollsTheUnitAndConstraintsShowItsLimits()
        {
            lock (Unit.Lock)
            {
                Unit.State.Find("System").Set("MaxStoryboards", 300, true);
            }

            await ConnectAndReadAsync();
            var settings = await ShowSettingsAsync();

            await settings.PickAsync(SettingTypes.SystemHealth);
            var health = settings.SystemHealthViewModel.SystemSettings;
            await Until(() => health.TemperatureControlSettings.FanSpeed == 35 && health.SensorsSettings.PSU2Fan_RPM == 5100);
            Assert.Equal((56, 36), (health.SensorsSettings.BPFPGACore_degC, health.SensorsSettings.PSU1_degC));

            await settings.PickAsync(SettingTypes.Constraints);
            var constraints = settings.ConstraintsViewModel;
            Assert.Equal((16, 12, 256, 4, 300), (constraints.MaximumInputs, constraints.MaximumOutputs, constraints.MaximumWindows, constraints.MaximumVideoWalls, constraints.MaximumPresets));
            var monitoring = (MonitoringSystemController)Devices.DeviceContext.Device.Controllers.Get<IMonitoringSystemController>();
            await Until(() => !monitoring.IsPollingSystem);
        }

        /// <summary>
        /// The application page (ApplicationSettingsViewModel) edits the program's own preferences at once: display
        /// units, an unlimited undo switched off again gives back the limit set before, and the recent files are cleared.
        /// </summary>
        [Fact]
        public async Task Settings_ApplicationEditsTheProgramsPreferences()
        {
            Application.ApplicationSettings.RecentFiles.Add(new RecentConfiguration("VPS10", "Atrium", Path.Combine(Folder, "atrium.vwc"), DateTime.Now));
            var application = (await ShowSettingsAsync(pick: SettingTypes.Application)).ApplicationSettingsViewModel;

            application.SelectedUnit = DisplayUnits.Inches;
            application.MaxUndoSteps = 40;
            application.IsUndoStepsUnlimited = true;
            Assert.Equal(0, Application.ApplicationSettings.MaxUndoSteps);
            application.IsUndoStepsUnlimited = false;
            application.ClearRecentFiles();

            Assert.Equal((DisplayUnits.Inches, 40), (Application.ApplicationSettings.EditorDisplayUnits, Application.ApplicationSettings.MaxUndoSteps));
            Assert.Empty(Application.ApplicationSettings.RecentFiles);
        }

        /// <summary>
        /// The backup and restore page (BackupAndRestoreSettingsViewModel): with no backup on the unit a restore
        /// fails and the program stays logged in; once backed up (to the unit's storage), a setting changed since is put
        /// back by the restore, the unit restarts and the program is disconnected and back on the home page.
        /// </summary>
        [Fact]
        public async Task Settings_BackupAndRestorePutsTheUnitsSettingsBack()
        {
            await ConnectAndReadAsync();
            var page = (await ShowSettingsAsync(pick: SettingTypes.BackupAndRestore)).BackupAndRestoreSettingsViewModel;

            await page.Restore();
            Assert.False(page.RestoreSucceed);
            Assert.Equal(DeviceState.LoggedIn, Devices.DeviceContext.DeviceState);

            await page.Backup();
            Assert.True(page.BackupSucceed);
            lock (Unit.Lock)
            {
                Unit.State.Find("System").Set("UnitDescription", "Atrium left");
            }

            await page.Restore();

            Assert.True(page.RestoreSucceed);
            Assert.Equal("VPS10 stand-in", Unit.Value("System.UnitDescription"));
            var state = Assert.IsType<DeviceDisconnectedWithReasonState>(Devices.DeviceContext.State);
            Assert.IsType<RestoredSettingsReason>(state.Reason);
            Assert.IsType<HomePageViewModel>(Presenter.Page);
            await Until(() => Files.IsRestarting);
        }

        /// <summary>
        /// The debug page (DebugPageViewModel), opened from the main menu while logged in, runs the script the user
        /// picks through the debug service (DebugService, as Setup registers it): with no loop count it
        /// repeats its commands (a setting sent to the unit, a read of the configuration) until Cancel stops it.
        /// </summary>
        [Fact]
        public async Task Debug_RunsThePickedScriptOnTheUnitUntilCancelled()
        {
            await ConnectAndReadAsync();
            await Presenter.Shown.OfType<MainMenuViewModel>().Single().GoDebug();
            var page = Assert.IsType<DebugPageViewModel>(Presenter.Page);
            User.LoadFileName = Path.Combine(Folder, "script.json");
            File.WriteAllText(User.LoadFileName, """{ "Configuration": { "Loops": 0 }, "Commands": [ "send System.UnitDescription = Atrium", "readconfiguration" ] }""");
            var debug = (DebugService)Resolve<IDebugService>();

            await page.ExecuteScript();
            await Until(() => debug.Count >= 2);
            await page.Cancel();

            await Until(() => debug.CanExecuteCancel);
            Assert.Equal("Atrium", Unit.Value("System.UnitDescription"));
            // A read cancelled goes back to logged in after it has ended.
            await Until(() => Devices.DeviceContext.DeviceState == DeviceState.LoggedIn);
        }

        /// <summary>
        /// Help opens what the product of the launcher's vendor names: the main menu's help offers the choice that
        /// opens the product's help; a dialog's help button (the system alerts dialog), shown while the vendor allows
        /// help, opens the dialog's help page; a vendor without help hides it.
        /// </summary>
        [Fact]
        public async Task Help_OpensTheProductsHelpFromTheMenuAndADialog()
        {
            await NewConfigurationAsync("Lobby wall");
            var menu = Presenter.Shown.OfType<MainMenuViewModel>().Single();
            var alerts = ObjectCreator.CreateAndStart<SystemAlertsDialogViewModel>("Error_FF");

            menu.GoHelp();
            Assert.True(menu.ShowChooseHelp);
            menu.GoHelpCALICOCS();
            Assert.True(alerts.ShowHelp);
            alerts.GoHelp();

            Assert.False(menu.ShowChooseHelp);
            var product = Resolve<IProductService>().Product;
            Assert.Equal(new[] { product.VisitHelpHome, product.VisitHelpSystemAlertsErrors }, Application.Opened);
            Resolve<IVendorService>().Vendor.ShowHelp = false;
            Assert.False(alerts.ShowHelp);
        }

        #region Helpers

        private void SetAlerts(string alerts)
        {
            lock (Unit.Lock)
            {
                Unit.State.Find("System").Set("Alerts", alerts, true);
            }
        }

        #endregion
    }
}
