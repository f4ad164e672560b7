using System.Collections.ObjectModel;
using System.Globalization;
using MvvmCross;
using MvvmCross.IoC;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using MvvmCross.Views;
using Panther.Core;
using Panther.Core.Configurations;
using Panther.Core.DeviceDiscovery;
using Panther.Core.Devices.Variants;
using Panther.Core.Licence;
using Panther.Core.Model;
using Panther.Core.Providers;
using Panther.Core.Services;
using Panther.Core.ViewModels;
using Panther.Core.ViewModels.ConfigurationEditor;
using Panther.Core.ViewModels.Dialogs;
using Xunit;
using Panther.Core.Devices;
using Panther.Core.Resources;

namespace Panther.Tests
{
    /// <summary>
    /// Issue 13, part one: each job driven through the view model the program shows, with the core App's
    /// registrations; the platform's parts are test doubles (presenter, interaction, application service,
    /// the launcher's vendor).
    /// </summary>
    [Collection("Mvx.IoCProvider")]
    public class JobsPartOneTests : IDisposable
    {
        private readonly string _folder = Directory.CreateTempSubdirectory("jobs1").FullName;
        private readonly RegionPresenter _presenter = new RegionPresenter();
        private readonly TestInteractionService _interaction = new TestInteractionService();

        public JobsPartOneTests()
        {
            var ioc = new MvxIoCContainer();
            Mvx.IoCProvider = ioc;
            ioc.RegisterSingleton<IMvxIoCProvider>(ioc);
            ioc.RegisterSingleton<IMvxMessenger>(new MvxMessengerHub());
            ioc.RegisterSingleton<IMvxViewPresenter>(_presenter);
            ioc.RegisterSingleton<IMvxNavigationService>(new MvxNavigationService(ioc));
            ioc.RegisterSingleton<IInteractionService>(_interaction);
            ioc.RegisterSingleton<IApplicationService>(new TestApplicationService());
            new App().Initialize();
            ioc.Resolve<IVendorService>().Vendor = new Launcher.WPF.Vendor();
            if (Environment.GetEnvironmentVariable("JOBS1_FCE") != null) AppDomain.CurrentDomain.FirstChanceException += (s, e) => Console.Error.WriteLine("FCE " + e.Exception.GetType().Name + ": " + e.Exception.Message + "\n" + new System.Diagnostics.StackTrace(1, true).ToString().Split('\n').Take(12).Aggregate((a, b) => a + "\n" + b));
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        private static IConfigurationService Configurations => Mvx.IoCProvider.Resolve<IConfigurationService>();

        private static IApplicationService Application => Mvx.IoCProvider.Resolve<IApplicationService>();

        [Fact]
        public async Task HomePage_LoadsAFileKeepsItAsRecentAndOpensTheEditorForANewOne()
        {
            var file = await SaveConfigurationAsync("Foyer wall");
            var home = await ShowAsync<HomePageViewModel>();
            _interaction.LoadFileName = file;

            await home.ConfigurationLoad();

            Assert.Equal("Foyer wall", Configurations.Configuration.Name);
            Assert.IsAssignableFrom<IDashboardPageViewModel>(_presenter.Page);
            home = await ShowAsync<HomePageViewModel>();
            var recent = Assert.Single(home.RecentFileViewModels);
            recent.IsPinned = true;
            Assert.True(Application.ApplicationSettings.RecentFiles.Single(r => r.FilePath == file).IsPinned);
            recent.RemoveItem();
            Assert.Empty(home.RecentFiles);

            await home.ConfigurationNew();

            Assert.IsType<ConfigurationEditorPageViewModel>(_presenter.Page);
        }

        [Fact]
        public async Task MainMenu_MovesBetweenPagesButASettingsPageWithUnsavedChangesAsksToStay()
        {
            var menu = Mvx.IoCProvider.IoCConstruct<MainMenuViewModel>();
            menu.Start();
            await ShowAsync<HomePageViewModel>();
            await LoadNewConfigurationAsync("Lobby wall");
            await menu.GoSettings();
            var settings = Assert.IsType<SettingsPageViewModel>(_presenter.Page);
            settings.GeneralSettingsViewModel.DeviceName = "Lobby left";

            await menu.GoWall();

            Assert.Same(settings, _presenter.Page);
            Assert.Equal("Unsaved changes", _interaction.LastDialogTitle);
            _interaction.Answer = MessageDialogButtons.Negative;
            await menu.GoWall();
            Assert.IsType<WallEditorPageViewModel>(_presenter.Page);
        }

        [Fact]
        public async Task WallEditor_Explore()
        {
            await LoadNewConfigurationAsync("Lobby wall");
            var page = await ShowAsync<WallEditorPageViewModel>();
            Console.Error.WriteLine("walls " + page.VideoWalls.Count + " current " + page.CurrentVideoWall);
            await page.SelectCanvas(page.VideoWalls[1]);
            var wall = page.CurrentVideoWall;
            Console.Error.WriteLine("current " + wall + " inputs " + wall.Inputs.Count + " outputs " + wall.AvailableOutputs.Count);
            await wall.Inputs[0].AddFlexibleWindow(null);
            Console.Error.WriteLine("windows " + wall.WallCanvas.WindowList.Count + " sources " + wall.WindowsViewModel.Sources.Count);
        }

        #region Helpers

        /// <summary>
        /// A new VPS10 configuration, accepted as the configuration editor accepts it.
        /// </summary>
        private static async Task LoadNewConfigurationAsync(string name)
        {
            Mvx.IoCProvider.Resolve<IProductService>().SetupFor(LocalStrings.VPS10_ModelID);
            var configuration = (DeviceConfiguration)new VPS10ConfigurationFactory().Create();
            configuration.Name = name;
            var slot = configuration.Slots.First(s => s.Number == 3);
            slot.Card = new Panther.Core.Model.Cards.CardFactory().Create(configuration.ModelBuilder, Panther.Core.Model.Cards.HDMI4K4InputCard.CardTypeID, new { configuration, slot });
            slot = configuration.Slots.First(s => s.Number == 1);
            slot.Card = new Panther.Core.Model.Cards.CardFactory().Create(configuration.ModelBuilder, Panther.Core.Model.Cards.HDMI4K4OutputCard.CardTypeID, new { configuration, slot });
            configuration.LoadingComplete();
            await Configurations.LoadAsync(configuration);
        }

        private async Task<string> SaveConfigurationAsync(string name)
        {
            await LoadNewConfigurationAsync(name);
            var file = Path.Combine(_folder, name + "." + Mvx.IoCProvider.Resolve<IProductService>().Product.FileExtension);
            await Configurations.SaveAsync(file);
            await Configurations.LoadBlankAsync();
            return file;
        }

        private static async Task<T> ShowAsync<T>() where T : IMvxViewModel
        {
            await Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<T>();
            return (T)((RegionPresenter)Mvx.IoCProvider.Resolve<IMvxViewPresenter>()).Page;
        }

        /// <summary>
        /// As MainView places a page: the page shown before hears NavigatingFrom, the new one NavigatingTo, then
        /// the page change is published.
        /// </summary>
        private class RegionPresenter : IMvxViewPresenter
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

        private class TestVendor : VendorBase
        {
            public TestVendor()
            {
                SupportedProductVariants = new List<BaseProductVariantInfo> { new VPS10ProductVariantInfo(), new VPS7ProductVariantInfo() };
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

        #endregion
    }
}
