using System.Net;
using Device;
using MvvmCross;
using MvvmCross.IoC;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using MvvmCross.Views;
using Panther.Core;
using Panther.Core.Configurations;
using Panther.Core.Devices;
using Panther.Core.Labels.ViewModels;
using Panther.Core.Messaging;
using Panther.Core.Model;
using Panther.Core.Networking;
using Panther.Core.Model.Cards;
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

namespace Panther.Tests
{
    /// <summary>
    /// Jobs, part two: the view models the program shows, joined as the core App and the product variant join them.
    /// </summary>
    [Collection("Mvx.IoCProvider")]
    public class JobsPartTwoTests : IDisposable
    {
        private readonly RecordingPresenter _presenter = new RecordingPresenter();
        private readonly TestInteractionService _user = new TestInteractionService();
        private readonly Unit _unit = new Unit(new UnitOptions());
        private TcpLineServer _server;

        public JobsPartTwoTests()
        {
            var ioc = new MvxIoCContainer();
            Mvx.IoCProvider = ioc;
            ioc.RegisterSingleton<IMvxIoCProvider>(ioc);
            ioc.RegisterSingleton<IMvxMessenger>(new MvxMessengerHub());
            ioc.RegisterSingleton<IMvxViewPresenter>(_presenter);
            ioc.RegisterSingleton<IMvxNavigationService>(new MvxNavigationService(ioc));
            ioc.RegisterSingleton<IInteractionService>(_user);
            ioc.ConstructAndRegisterSingleton<IApplicationService, ApplicationService>();
            new App().Initialize();
            ioc.ConstructAndRegisterSingleton<IConsoleMessageService, ConsoleMessageService>();
            ioc.Resolve<IVendorService>().Vendor = new Launcher.WPF.Vendor();
        }

        public void Dispose()
        {
            _server?.Dispose();
        }

        /// <summary>
        /// 14.5: the advanced resolution dialog of a VPS10 computes the published VESA CVT 1.2 timings of 1920x1080 at
        /// 60 Hz (standard: 173.00 MHz, 2576x1120; reduced blanking: 138.50 MHz, 2080x1111) and fits the LED output
        /// timing into the 148.5 MHz clock (2200x1125).
        /// </summary>
        [Fact]
        public void ResolutionDialog_CvtAndLedTimings_GivePublishedModes()
        {
            Mvx.IoCProvider.Resolve<IProductService>().SetupFor(LocalStrings.VPS10_ModelID);
            using var dialog = ObjectCreator.CreateAndStart<AddEditResolutionDialogViewModel>(new { resolution = new Resolution(), editing = false, autoSave = false });

            var cvt = dialog.TimingViewModels.OfType<CVTStandardTimingViewModel>().Single();
            dialog.SelectedTimingViewModel = cvt;
            (cvt.HorizontalPixels, cvt.VerticalLines, cvt.VerticalFrequency) = (1920, 1080, 60);
            Assert.Equal((173_000_000, 128, 200, 328, 3, 5, 32), Timing(dialog.Resolution));

            var rb = dialog.TimingViewModels.OfType<CVTReducedBlankingTimingViewModel>().Single();
            dialog.SelectedTimingViewModel = rb;
            rb.ReducedBlankingVersion = ReducedBlankingVersions.V1;
            Assert.Equal((138_500_000, 48, 32, 80, 3, 5, 23), Timing(dialog.Resolution));

            var led = dialog.TimingViewModels.OfType<LEDTimingViewModel>().Single();
            dialog.SelectedTimingViewModel = led;
            led.VerticalFrequency = 60;
            Assert.Equal((148_500_000, 216, 32, 32, 37, 4, 4), Timing(dialog.Resolution));
            Assert.True(dialog.CanExecuteAffirmative);
        }

        /// <summary>
        /// 14.2: the IP-stream browser's channel source (Panther.WPF's EZTV service, registered as Setup registers it and
        /// initialised as the IP-stream content provider does) stays off for the launcher's vendor.
        /// </summary>
        [Fact]
        public async Task LauncherVendor_KeepsEztvChannelsOff()
        {
            var eztv = Mvx.IoCProvider.ConstructAndRegisterSingleton<IEztvServerService, EztvServerService>();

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

        private static (int, int, int, int, int, int, int) Timing(Resolution r) =>
            (r.PixelClock, r.HFrontPorch, r.HSyncPulse, r.HBackPorch, r.VFrontPorch, r.VSyncPulse, r.VBackPorch);


        /// <summary>
        /// 14.3: the wall editor's labels list adds a text label through the label dialog and edits it.
        /// </summary>
        [Fact]
        public async Task Labels_AddAndEditTextLabel()
        {
            var configuration = await OpenVps10ConfigurationAsync();
            using var labels = ObjectCreator.CreateAndStart<LabelsViewModel>(new { Canvas = configuration.Canvases.First() });

            _user.OnDialog = d => ((AddEditLabelTemplateDialogViewModel)d).LabelText = "Reception";
            await labels.AddNewTextLabelAsync();

            var label = Assert.Single(labels.LabelViewModels);
            Assert.Equal("Reception", label.LabelText);
            _user.OnDialog = d => ((AddEditLabelTemplateDialogViewModel)d).Name = "Desk";
            label.EditLabel();
            Assert.Equal("Desk", configuration.Labels.Single(l => l.LabelType == LabelType.Text).Name);
        }

        /// <summary>
        /// 14.4: choosing equipment for a wall output adds a display through its details dialog and assigns it; deleting
        /// the display from the inventory takes it off the output. Inputs get a new source the same way.
        /// </summary>
        [Fact]
        public async Task Equipment_AddAndAssignDisplayAndSource()
        {
            var configuration = await OpenVps10ConfigurationAsync();
            var canvas = configuration.Canvases.First();
            var output = configuration.AvailableOutputsFor(canvas.LayoutList.First()).First();
            var input = configuration.WindowSourceVideoInputs.First();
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

            ObjectCreator.CreateAndStart<AssetVideoOutputConnectorViewModel>(output, canvas.LayoutList.First()).ChooseEquipment();
            ObjectCreator.CreateAndStart<AssetVideoInputConnectorViewModel>(input, canvas).ChooseEquipment();

            Assert.Equal(name, output.Equipment);
            Assert.Equal(name, input.Equipment);
            var equipment = Mvx.IoCProvider.Resolve<IEquipmentManagerService>();
            equipment.RemoveSource(equipment.SourcesInventory.Single(s => s.DeviceName == name));
            var display = ObjectCreator.Create<EquipmentDisplayViewModel>();
            display.Item = equipment.DisplaysInventory.Single(d => d.DeviceName == name);
            display.Delete();
            Assert.Equal("Off", output.Equipment);
        }

        /// <summary>
        /// 14.9: the console page sends the typed command to the unit, and the unit's reply goes to the console log.
        /// (Panther.WPF's console service moves the log's lines to the screen through WPF's dispatcher, which Linux
        /// lacks, so the test reads the lines the service is handed.)
        /// </summary>
        [Fact]
        public async Task Console_SendsACommandAndLogsTheUnitsReply()
        {
            await ConnectToUnitAsync();
            var lines = new List<string>();
            using var token = Mvx.IoCProvider.Resolve<IMvxMessenger>().Subscribe<MessageProcessorConsoleMessage>(m => { lock (lines) lines.Add(m.ConsoleMessage); });
            await Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<ConsoleViewModel>();
            var console = Assert.IsType<ConsoleViewModel>(_presenter.Shown.Last());

            console.Command = "System.ModelNumber";
            await console.SendCommand();

            lock (lines) Assert.Contains(lines, l => l.EndsWith("<< System.ModelNumber = VPS10"));
            Assert.Equal("", console.Command);
        }

        /// <summary>
        /// Logs in to the stand-in unit and reads its configuration, as the login dialog and the connect dialog do.
        /// </summary>
        private async Task ConnectToUnitAsync()
        {
            _server = new TcpLineServer(_unit, IPAddress.Loopback, 0);
            _server.Start();
            Mvx.IoCProvider.RegisterSingleton<IEthernetConnection>(new EthernetConnection("127.0.0.1", _server.Port));
            var devices = Mvx.IoCProvider.Resolve<IDeviceManagerService>();
            var configurationService = Mvx.IoCProvider.Resolve<IConfigurationService>();
            await configurationService.LoadBlankAsync();
            devices.DeviceContext.Device.Configuration = configurationService.Configuration;
            await devices.ConnectAsync("127.0.0.1" + IEthernetConnection.ConnectionPortID, "admin", "admin", false);
            await ObjectCreator.CreateAndStart<ConnectToDeviceDialogViewModel>().ReadAsync();
        }

        private string UnitValue(string path)
        {
            lock (_unit.Lock)
            {
                return _unit.State.Find(path)?.Value;
            }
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
            Assert.Equal(UnitValue("System.UnitDescription"), general.DeviceName);
            general.DeviceName = "Atrium left";
            await general.Save();

            await settings.SelectSettingMenuCommand(settings.SettingMenus.Single(m => m.SettingType == SettingTypes.Time));
            settings.TimeSettingsViewModel.NtpIpAddress = "127.0.0.2";
            await settings.TimeSettingsViewModel.Save();

            await settings.SelectSettingMenuCommand(settings.SettingMenus.Single(m => m.SettingType == SettingTypes.NetworkClients));
            var clients = settings.NetworkClientsSettingsViewModel;
            clients.FtpIpAddress = "127.0.0.3";
            clients.FtpUsername = "uploader";
            await clients.Save();

            Assert.Equal(
                new[] { "Atrium left", "127.0.0.2", "127.0.0.3", "uploader" },
                new[] { "System.UnitDescription", "System.Time.NTP.IPAddress", "System.Clients.Ftp.IPAddress", "System.Clients.Ftp.User" }.Select(UnitValue));
        }

        // TEMP until the new-configuration path works: what accepting a new VPS10 configuration does.
        private static async Task<DeviceConfiguration> OpenVps10ConfigurationAsync()
        {
            var configuration = (DeviceConfiguration)new VPS10ConfigurationFactory().Create();
            foreach (var (number, card) in new[] { (1, HDMI4K4InputCard.CardTypeID), (2, HDMI4K4OutputCard.CardTypeID) })
            {
                var slot = configuration.Slots.First(s => s.Number == number);
                slot.Card = new CardFactory().Create(configuration.ModelBuilder, card, new { configuration, slot });
            }
            Mvx.IoCProvider.Resolve<IProductService>().SetupFor(configuration.SystemSettings.ModelNumber);
            configuration.LoadingComplete();
            await Mvx.IoCProvider.Resolve<IConfigurationService>().LoadAsync(configuration);
            return configuration;
        }

        private class RecordingPresenter : IMvxViewPresenter
        {
            public List<IMvxViewModel> Shown { get; } = new List<IMvxViewModel>();

            public Task<bool> Show(IMvxViewModel viewModel)
            {
                Shown.Add(viewModel);
                (viewModel as IMvxPageViewModel)?.NavigatingTo();
                return Task.FromResult(true);
            }
        }
    }
}
