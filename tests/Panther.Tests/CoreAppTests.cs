using System.Collections.ObjectModel;
using System.Globalization;
using System.Text;
using iTextSharp.text.pdf;
using MvvmCross;
using MvvmCross.IoC;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using MvvmCross.Views;
using Panther.Core;
using Panther.Core.DeviceDiscovery;
using Panther.Core.Licence;
using Panther.Core.Model;
using Panther.Core.Providers;
using Panther.Core.Resources;
using Panther.Core.Services;
using Panther.Core.ViewModels;
using Panther.Core.ViewModels.ConfigurationEditor;
using Panther.Core.ViewModels.Dialogs;
using Xunit;

namespace Panther.Tests
{
    /// <summary>
    /// The core App started in the MvvmCross stand-in's container with the launcher's vendor and strings.
    /// The platform's parts are test doubles: the view presenter (which, like the main view, tells a page
    /// it is navigated to), the interaction service and the application service.
    /// </summary>
    [Collection("Mvx.IoCProvider")]
    public class CoreAppTests : IDisposable
    {
        private readonly string _folder = Directory.CreateTempSubdirectory("coreapp").FullName;
        private readonly RecordingPresenter _presenter = new RecordingPresenter();
        private readonly TestInteractionService _interaction = new TestInteractionService();
        private readonly App _app = new App();

        static CoreAppTests()
        {
            // As the launcher does at start: its vendor strings (the card types it offers) before the core's.
            LocalStrings.Manager.Load("Launcher.WPF.Resources.LocalStrings", typeof(CoreAppTests).Assembly);
        }

        public CoreAppTests()
        {
            var ioc = new MvxIoCContainer();
            Mvx.IoCProvider = ioc;
            ioc.RegisterSingleton<IMvxIoCProvider>(ioc);
            ioc.RegisterSingleton<IMvxMessenger>(new MvxMessengerHub());
            ioc.RegisterSingleton<IMvxViewPresenter>(_presenter);
            ioc.RegisterSingleton<IMvxNavigationService>(new MvxNavigationService(ioc));
            ioc.RegisterSingleton<IInteractionService>(_interaction);
            ioc.RegisterSingleton<IApplicationService>(new TestApplicationService());

            _app.Initialize();
            ioc.Resolve<IVendorService>().Vendor = new Launcher.WPF.Vendor();
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        private static IMvxNavigationService Navigation => Mvx.IoCProvider.Resolve<IMvxNavigationService>();

        [Fact]
        public async Task Start_WithoutLicenceKey_ShowsShellAndEvaluationEndedPage()
        {
            await _app.Startup(new[] { Path.Combine(_folder, "wall.cfg") });

            Assert.Equal(
                new[] { typeof(MainViewModel), typeof(MainMenuViewModel), typeof(HeaderViewModel), typeof(StatusBarViewModel), typeof(EvaluationEndedPageViewModel) },
                _presenter.Shown.Select(v => v.GetType()));
            Assert.Null(Mvx.IoCProvider.Resolve<IApplicationService>().LicenseInfo);
        }

        [Fact]
        public async Task HomePage_WithFileArgument_LoadsConfigurationAndShowsLandingPage()
        {
            var file = Path.Combine(_folder, "wall.cfg");
            var editor = await OpenNewVps10ConfigurationAsync();
            editor.ConfigurationName = "Atrium wall";
            await editor.AcceptNewConfiguration();
            await Mvx.IoCProvider.Resolve<IConfigurationService>().SaveAsync(file);
            await Mvx.IoCProvider.Resolve<IConfigurationService>().LoadBlankAsync();
            _presenter.Shown.Clear();

            // The page the start opens once the licence check has passed.
            await Navigation.Navigate<HomePageViewModel, HomePageOptions>(new HomePageOptions { Args = new[] { file } });

            var configurationService = Mvx.IoCProvider.Resolve<IConfigurationService>();
            await WaitUntil(() => _presenter.Shown.Count > 1);
            Assert.IsType<HomePageViewModel>(_presenter.Shown[0]);
            Assert.Equal("Atrium wall", configurationService.Configuration.Name);
            Assert.Equal(file, configurationService.Configuration.FileName);
            Assert.True(_presenter.Shown[1] is WallEditorPageViewModel or IDashboardPageViewModel);
        }

        [Fact]
        public async Task ConfigurationNew_OpensEditorWithVps10Slots()
        {
            var editor = await OpenNewVps10ConfigurationAsync();

            var vps10 = Assert.IsType<VPS10ViewModel>(editor.Current);
            Assert.Equal(vps10.Configuration.Slots.Count(), vps10.SlotViewModels.Count);
            Assert.NotEmpty(vps10.SlotViewModels);
            Assert.All(vps10.SlotViewModels, s => Assert.NotNull(s.Card));
        }

        [Fact]
        public async Task ExportNewConfiguration_WritesPdfWithConfigurationName()
        {
            var editor = await OpenNewVps10ConfigurationAsync();
            editor.Current.Configuration.Name = "Lobby wall 12";
            var pdf = Path.Combine(_folder, "export.pdf");
            _interaction.SaveFileName = pdf;

            await ((RuledBasedConfigurationViewModel)editor.Current).ExportNewConfiguration(BlankPng, BlankPng);

            Assert.Equal("%PDF", Encoding.ASCII.GetString(File.ReadAllBytes(pdf), 0, 4));
            var reader = new PdfReader(pdf);
            var text = string.Concat(Enumerable.Range(1, reader.NumberOfPages).Select(p => Encoding.Latin1.GetString(reader.GetPageContent(p))));
            Assert.Contains("Lobby wall 12", text);
            Assert.Equal("Export Configuration", _interaction.LastDialogTitle);
        }

        /// <summary>
        /// What the home page's "new configuration" command opens.
        /// </summary>
        private async Task<ConfigurationEditorPageViewModel> OpenNewVps10ConfigurationAsync()
        {
            var home = Mvx.IoCProvider.IoCConstruct<HomePageViewModel>();
            home.Prepare(new HomePageOptions { Args = Array.Empty<string>() });
            home.Start();

            await home.ConfigurationNew();

            var editor = Assert.IsType<ConfigurationEditorPageViewModel>(_presenter.Shown.Last());
            await WaitUntil(() => editor.Current != null);
            return editor;
        }

        private static async Task WaitUntil(Func<bool> condition)
        {
            for (var i = 0; i < 200 && !condition(); i++)
            {
                await Task.Delay(50);
            }

            Assert.True(condition());
        }

        // A 1x1 white PNG, standing in for the company logo and the rendered configuration.
        private static readonly byte[] BlankPng = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4//8/AAX+Av4N70a4AAAAAElFTkSuQmCC");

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

        private class TestApplicationService : IApplicationService
        {
            private readonly IDisplayUnitsProvider _units = new DisplayUnitsProvider();

            public Version ApplicationVersion { get; } = new Version(1, 0);
            public IDisplayUnitsProvider DisplayUnitsProvider { get => _units; set { } }
            public IDictionary<string, string> AppSettings { get; set; } = new Dictionary<string, string>();
            public IApplicationSettings ApplicationSettings { get; set; } = new ApplicationSettings();
            public ObservableCollection<DeviceInfo> Devices { get; } = new ObservableCollection<DeviceInfo>();
            public LicenseInfo LicenseInfo { get; set; }
            public string ConnectToDeviceLastUsername => "";
            public string ConnectToDevicePassword => "";
            public string ConnectToLastDevice => "";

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
    }
}
