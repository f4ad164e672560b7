using System.Net;
using Device;
using MvvmCross;
using MvvmCross.Navigation;
using Panther.Core;
using Panther.Core.Devices;
using Panther.Core.DeviceDiscovery;
using Panther.Core.Devices.Controllers;
using Panther.Core.Model;
using Panther.Core.Networking;
using Panther.Core.Providers;
using Panther.Core.Resources;
using Panther.Core.Services;
using Panther.Core.TimingFormulas;
using Panther.Core.ViewModels;
using Panther.Core.ViewModels.ConfigurationEditor;
using Panther.Core.ViewModels.Dialogs;
using Panther.Core.ViewModels.Equipment;
using Panther.Core.ViewModels.Settings;
using Panther.WPF.Networking;
using Panther.WPF.Services;
using Xunit;
using static Panther.Tests.TestProgram;

namespace Panther.Tests
{
    /// <summary>
    /// Jobs, part two (issue 14): the view models the program shows, joined as the core App, Setup's later services and
    /// the launcher's vendor join them, with Panther.WPF's application service; the user answers dialogs through the
    /// shared interaction double. The unit is the stand-in on loopback.
    /// </summary>
    [Collection("Mvx.IoCProvider")]
    public class JobsPartTwoTests : IDisposable
    {
        private readonly TestPresenter _presenter = new TestPresenter();
        private readonly TestInteractionService _user = new TestInteractionService();
        private readonly Unit _unit = new Unit(new UnitOptions());
        private TcpLineServer _server;

        public JobsPartTwoTests()
        {
            Join(_user, _presenter);
        }

        public void Dispose()
        {
            _server?.Dispose();
        }

        /// <summary>
        /// 14.5: the resolution editor page of a new VPS10 configuration adds a custom resolution with the CVT formula,
        /// edits it to CVT reduced blanking, adds an LED output resolution and deletes a resolution. The formulas give the
        /// published VESA CVT 1.2 timings of 1920x1080 at 60 Hz (173.00 MHz, 2576x1120; reduced blanking 138.50 MHz,
        /// 2080x1111); the LED output formula fits 1600x1200 at 60 Hz into the 148.5 MHz clock (1980x1250).
        /// </summary>
        [Fact]
        public async Task ResolutionsPage_AddEditDelete_WithPublishedCvtTimings()
        {
            await NewConfigurationAsync("Atrium wall");
            await Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<SettingsPageViewModel, SettingMenu>(new SettingMenu { SettingType = SettingTypes.ResolutionEditor });
            var page = Assert.IsType<SettingsPageViewModel>(_presenter.Shown.Last()).ResolutionEditorSettingsViewModel.ViewModel;
            var listed = page.Resolutions.Count;
            _user.OnDialog = d =>
            {
                var dialog = (AddEditResolutionDialogViewModel)d;
                var cvt = dialog.TimingViewModels.OfType<CVTStandardTimingViewModel>().Single();
                dialog.SelectedTimingViewModel = cvt;
                (cvt.HorizontalPixels, cvt.VerticalLines, cvt.VerticalFrequency) = (1920, 1080, 60);
            };

            await page.AddAdvancedAsync();

            var added = page.SelectedItem.Resolution;
            Assert.Equal((173_000_000, 128, 200, 328, 3, 5, 32), Timing(added));
            _user.OnDialog = d =>
            {
                var dialog = (AddEditResolutionDialogViewModel)d;
                var rb = dialog.TimingViewModels.OfType<CVTReducedBlankingTimingViewModel>().Single();
                dialog.SelectedTimingViewModel = rb;
                rb.ReducedBlankingVersion = ReducedBlankingVersions.V1;
            };
            page.SelectedItem.EditAdvancedAsync();
            Assert.Equal((138_500_000, 48, 32, 80, 3, 5, 23), Timing(added));

            _user.OnDialog = d => ((AddNewResolutionDialogViewModel)d).HorizontalPixels = 1600;
            _user.OnDialog += d => ((AddNewResolutionDialogViewModel)d).VerticalLines = 1200;
            await page.AddNewOutputAsync();
            Assert.Equal((148_500_000, 316, 32, 32, 42, 4, 4), Timing(page.SelectedItem.Resolution));

            await page.SelectedItem.DeleteAsync();
            Assert.Equal(listed + 1, page.Resolutions.Count);
        }

        private static (int, int, int, int, int, int, int) Timing(Resolution r) =>
            (r.PixelClock, r.HFrontPorch, r.HSyncPulse, r.HBackPorch, r.VFrontPorch, r.VSyncPulse, r.VBackPorch);

        /// <summary>
        /// 14.2: the IP-stream browser's channel source (Panther.WPF's EZTV service, registered as Setup registers it and
        /// initialised as the IP-stream content provider does) stays off for the launcher's vendor.
        /// </summary>
        [Fact]
        public async Task LauncherVendor_KeepsEztvChannelsOff()
        {
            var eztv = Mvx.IoCProvider.Resolve<IEztvServerService>();

            eztv.Initialise();

            Assert.False(await eztv.RefreshChannelListAsync());
            Assert.Empty(eztv.AllEztvChannels);
        }

        /// <summary>
        /// 14.10: with KioskMode.txt beside the program Setup takes its kiosk branch, and closing the kiosk application
        /// asks for the exit password; going back to work keeps the program open. (Setup's KioskSerivce hooks WPF's
        /// Application when it is made, so the password check itself runs only on Windows.)
        /// </summary>
        [Fact]
        public async Task KioskMode_ClosingAsksForTheExitPassword()
        {
            File.WriteAllText(KioskSerivce.FilePath, "ExitPassword=lobby\r\n");
            try
            {
                Assert.True(KioskSerivce.ShouldEnable);
                ApplicationExitDialogViewModel asked = null;
                _user.OnDialog = d => asked = d as ApplicationExitDialogViewModel;
                _user.Answer = MessageDialogButtons.Negative;

                Assert.False(await Mvx.IoCProvider.IoCConstruct<KioskApplicationService>().RequestCloseAsync());
                Assert.True(asked?.ShowPassword);
            }
            finally
            {
                File.Delete(KioskSerivce.FilePath);
            }
        }

        /// <summary>
        /// 14.3: the wall editor's labels list adds a text label through the label dialog and edits it; the label editor
        /// quick-adds another, which lands on the canvas as a window.
        /// </summary>
        [Fact]
        public async Task Labels_AddEditAndPlaceTextLabels()
        {
            var configuration = await NewConfigurationAsync("Atrium wall");
            var wall = (await ShowAsync<WallEditorPageViewModel>()).CurrentVideoWall;
            var labels = wall.LabelsViewModel;

            _user.OnDialog = d => ((AddEditLabelTemplateDialogViewModel)d).LabelText = "Reception";
            await labels.AddNewTextLabelAsync();

            var label = Assert.Single(labels.LabelViewModels);
            Assert.Equal("Reception", label.LabelText);
            _user.OnDialog = d => ((AddEditLabelTemplateDialogViewModel)d).Name = "Desk";
            label.EditLabel();
            Assert.Equal("Desk", configuration.Labels.Single(l => l.LabelType == LabelType.Text).Name);

            wall.LabelsEditorViewModel.Open();
            _user.OnDialog = d => ((AddEditLabelTemplateDialogViewModel)d).LabelText = "Exit";
            wall.LabelsEditorViewModel.QuickAddTextLabel(new PortablePoint(100, 100));
            var placed = Assert.Single(wall.WallCanvas.WindowList).Input;
            Assert.Equal("Exit", labels.LabelViewModels.Single(l => l.Label == placed).LabelText);
        }

        /// <summary>
        /// 14.3: on a unit, the image upload dialog (which an image label's "upload images" opens) puts the images the
        /// user picks into the unit's storage over FTP. (The stand-in's pulled configuration has no free label slot to
        /// start an image label from, and its image list does not follow the storage.)
        /// </summary>
        [Fact]
        public async Task ImageUpload_PutsThePickedImagesOnTheUnit()
        {
            var folder = Directory.CreateTempSubdirectory("jobs2").FullName;
            await using var ftp = await StartFtpAsync(folder);
            await ConnectToUnitAsync();
            var image = Path.Combine(folder, "logo.png");
            File.WriteAllBytes(image, new byte[] { 0x89, 0x50, 0x4E, 0x47 });
            _user.LoadFileNames = new[] { image };
            using var upload = ObjectCreator.CreateAndStart<UploadMediaDialogViewModel>();

            upload.SelectImages();
            await upload.AffirmativeAsync();

            Assert.True(File.Exists(Path.Combine(folder, "unit", "media", "images", "logo.png")));
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// 14.4: choosing equipment for an output of the wall editor adds a display through its details dialog and assigns
        /// it; deleting the display from the inventory takes it off the output. Inputs get a new source the same way.
        /// </summary>
        [Fact]
        public async Task Equipment_AddAndAssignDisplayAndSource()
        {
            await NewConfigurationAsync("Atrium wall");
            var wall = (await ShowAsync<WallEditorPageViewModel>()).CurrentVideoWall;
            var (output, input) = (wall.AvailableOutputs.First(), wall.Inputs.First());
            var name = "Foyer " + Guid.NewGuid().ToString("N")[..6];
            _user.OnDialog = d =>
            {
                switch (d)
                {
                    case EquipmentDisplaySelectionDialogViewModel selection:
                        selection.AddNewEquipmentAsync().GetAwaiter().GetResult();
                        selection.SelectedEquipmentDisplay = selection.DisplaysInventory.Single(v => v.Item.DeviceName == name);
                        break;
                    case EquipmentDisplayDetailsViewModel details:
                        details.Item.DeviceName = name;
                        break;
                    case EquipmentSourceSelectionDialogViewModel selection:
                        selection.AddNewEquipmentAsync().GetAwaiter().GetResult();
                        selection.SelectedEquipmentSource = selection.SourcesInventory.Single(v => v.Item.DeviceName == name);
                        break;
                    case EquipmentSourceDetailsViewModel details:
                        details.Item.DeviceName = name;
                        break;
                }
            };

            output.ChooseEquipment();
            input.ChooseEquipment();

            Assert.Equal(name, output.ItemT.Equipment);
            Assert.Equal(name, input.Input.Equipment);
            var equipment = Mvx.IoCProvider.Resolve<IEquipmentManagerService>();
            equipment.RemoveSource(equipment.SourcesInventory.Single(s => s.DeviceName == name));
            var display = ObjectCreator.Create<EquipmentDisplayViewModel>();
            display.Item = equipment.DisplaysInventory.Single(d => d.DeviceName == name);
            display.Delete();
            Assert.Equal("Off", output.ItemT.Equipment);
        }

        /// <summary>
        /// 14.6: the settings pages (general, time, network clients) show what was read from the unit, and saving each
        /// sends its edits back to the unit.
        /// </summary>
        [Fact]
        public async Task Settings_ReadFromTheUnitAndSavedBack()
        {
            await ConnectToUnitAsync();
            await Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<SettingsPageViewModel, SettingMenu>(new SettingMenu { SettingType = SettingTypes.General });
            var settings = Assert.IsType<SettingsPageViewModel>(_presenter.Shown.Last());

            var general = settings.GeneralSettingsViewModel;
            Assert.Equal(_unit.Value("System.UnitDescription"), general.DeviceName);
            general.DeviceName = "Atrium left";
            await general.Save();

            await settings.SelectSettingMenuCommand(settings.SettingMenus.Single(m => m.SettingType == SettingTypes.Time));
            var time = settings.TimeSettingsViewModel;
            // The page reads the unit's clock again and then runs it: the user edits after that.
            await Until(() => time.CurrentTime > time.NewTime);
            time.NtpIpAddress = "127.0.0.2";
            await time.Save();

            await settings.SelectSettingMenuCommand(settings.SettingMenus.Single(m => m.SettingType == SettingTypes.NetworkClients));
            var clients = settings.NetworkClientsSettingsViewModel;
            clients.FtpIpAddress = "127.0.0.3";
            clients.FtpUsername = "uploader";
            await clients.Save();

            Assert.Equal(
                new[] { "Atrium left", "127.0.0.2", "127.0.0.3", "uploader" },
                new[] { "System.UnitDescription", "System.Time.NTP.IPAddress", "System.Clients.Ftp.IPAddress", "System.Clients.Ftp.User" }.Select(_unit.Value));
        }

        /// <summary>
        /// 14.7: the firmware update dialog, opened as the login dialog's "update firmware" opens it, uploads the chosen
        /// package to the unit's FTP, and the unit takes its version.
        /// </summary>
        [Fact]
        public async Task FirmwareUpdateDialog_UploadsThePackageTheUnitTakes()
        {
            var folder = Directory.CreateTempSubdirectory("jobs2").FullName;
            await using var ftp = await StartFtpAsync(folder);
            await ConnectToUnitAsync(forFirmwareUpdate: true);
            var info = await Mvx.IoCProvider.Resolve<IDeviceManagerService>().DeviceContext.Device.Controllers.Get<IIdentifyProductController>().GetSystemInfoAsync();
            using var dialog = ObjectCreator.CreateAndStart<FirmwareUpdateDialogViewModel>(new { Username = "admin", Password = "admin", UpdateDeviceInfo = new DeviceInfo { Host = UnitHost, ModelNumber = info.ModelNumber, FirmwareVersion = info.SoftwareVersion } });
            _user.LoadFileName = Path.Combine(folder, "VPS10-1.5.0.12.zip");
            File.WriteAllText(_user.LoadFileName, "package");

            dialog.SelectUpdateFile();
            dialog.HasConfirmed = true;
            dialog.UpdateFirmware();

            await Until(() => !dialog.IsUpdateInProgress);
            Assert.True(dialog.IsSuccess, dialog.ErrorMessage);
            Assert.Equal("1.5.0.12", _unit.Value("System.SoftwareVersion"));
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// 14.8: reading a unit that reports an alert shows the system alerts dialog with that alert explained.
        /// </summary>
        [Fact]
        public async Task SystemAlerts_ReadingAUnitWithAnAlertShowsIt()
        {
            lock (_unit.Lock)
            {
                _unit.State.Find("System.Alerts").Value = "Error_FF";
            }
            SystemAlertsDialogViewModel shown = null;
            _user.OnDialog = d => shown ??= d as SystemAlertsDialogViewModel;
            _user.Answer = MessageDialogButtons.Negative;

            await ConnectToUnitAsync();

            var alert = Assert.Single(shown.SystemAlertErrors);
            Assert.Equal(("Error_FF", LocalStrings.SystemAlert_Error_FF), (alert.Error, alert.Message));
            Assert.False(shown.HasCriticalError);
        }

        #region Helpers

        /// <summary>
        /// Logs in to the stand-in unit and reads its configuration, as the login dialog and the connect dialog do.
        /// </summary>
        private async Task ConnectToUnitAsync(bool forFirmwareUpdate = false)
        {
            _server = new TcpLineServer(_unit, IPAddress.Loopback, 0);
            _server.Start();
            Mvx.IoCProvider.RegisterSingleton<IEthernetConnection>(new EthernetConnection("127.0.0.1", _server.Port));
            await LogInAsync("admin", forFirmwareUpdate);
            if (!forFirmwareUpdate)
            {
                await ObjectCreator.CreateAndStart<ConnectToDeviceDialogViewModel>().ReadAsync();
            }
        }

        /// <summary>
        /// The unit's storage in a new folder, served over FTP where the program's FTP client goes.
        /// </summary>
        private async Task<FtpServer> StartFtpAsync(string folder)
        {
            var ftp = new FtpServer(_unit, new UnitFiles(_unit, Directory.CreateDirectory(Path.Combine(folder, "unit")).FullName), IPAddress.Loopback, 0);
            await ftp.StartAsync();
            ((FtpClientService)Mvx.IoCProvider.Resolve<IFtpClientService>()).Port = ftp.Port;
            return ftp;
        }

        #endregion
    }
}
