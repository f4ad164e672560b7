using System.Reflection;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.IoC;
using MvvmCross.Navigation;
using MvvmCross.Views;
using Panther.Core;
using Panther.Core.Model;
using Panther.Core.Services;
using Panther.Core.Stores.IO;
using Panther.Core.ViewModels;
using Panther.Core.ViewModels.Dialogs;
using Panther.WPF;
using Panther.WPF.Services;
using Xunit;

namespace Panther.Tests
{
    /// <summary>
    /// Panther.WPF's Setup and ApplicationService, used from net10.0 through Panther.WPF.dll. WPF's own assemblies
    /// are not there on Linux, so the setup runs its whole sequence but for the three steps that touch WPF: the UI
    /// dispatcher, the view presenter and merging the XAML resources into the application.
    /// </summary>
    [Collection("Mvx.IoCProvider")]
    public class WpfSetupTests : IDisposable
    {
        private readonly string _documents = Directory.CreateTempSubdirectory("wpfsetup").FullName;
        private readonly TestInteractionService _interaction = new TestInteractionService();

        public WpfSetupTests()
        {
            new TestSetup().Initialize();
            Mvx.IoCProvider.RegisterSingleton<IFileStore>(new TempDocumentsFileStore(_documents));
        }

        public void Dispose()
        {
            Directory.Delete(_documents, true);
        }

        [Fact]
        public void SetupRegistrations_ResolveEveryServiceTheCoreAsksFor()
        {
            var ioc = Mvx.IoCProvider;
            var asked = typeof(App).Assembly.GetTypes()
                // MWP classes take the meeting service that the MWP product variant registers; nothing routes to them.
                .Where(t => t.IsClass && !t.IsAbstract && (t.Name.EndsWith("ViewModel") || t.Name.EndsWith("Service")) && !t.Name.Contains("MWP"))
                .SelectMany(t => t.GetConstructors().SelectMany(c => c.GetParameters()).Select(p => p.ParameterType)
                    .Concat(t.GetProperties().Where(p => p.GetCustomAttribute<MvxInjectAttribute>() != null).Select(p => p.PropertyType)))
                .Where(t => t.IsInterface && t.Name.EndsWith("Service"))
                .Distinct()
                .ToList();

            Assert.Contains(typeof(IEncoder100Service), asked);
            Assert.Empty(asked.Where(t => !ioc.CanResolve(t)).Select(t => t.Name));
            Assert.All(asked, t => Assert.NotNull(ioc.Resolve(t)));
            Assert.IsType<ApplicationService>(ioc.Resolve<IApplicationService>());
            Assert.IsType<InteractionService>(ioc.Resolve<IInteractionService>());
            // The real units' services, not the fakes beside them.
            Assert.IsType<Encoder100Service>(ioc.Resolve<IEncoder100Service>());
            Assert.IsType<EztvServerService>(ioc.Resolve<IEztvServerService>());
        }

        [Fact]
        public async Task RequestClose_AsksOnlyWhenTheConfigurationHasUnsavedChanges()
        {
            var service = new ApplicationService { InteractionService = _interaction };
            var configurationService = Mvx.IoCProvider.Resolve<IConfigurationService>();
            // The service starts with the blank configuration, loaded in the background.
            await TestProgram.Until(() => configurationService.Configuration != null);

            Assert.True(await service.RequestCloseAsync());
            Assert.Empty(_interaction.DialogTitles);

            configurationService.Configuration.Name = "Lobby wall";
            _interaction.Answer = MessageDialogButtons.Negative;
            Assert.False(await service.RequestCloseAsync());
            Assert.Equal("Unsaved changes", _interaction.LastDialogTitle);

            configurationService.Configuration.AcceptChanges();
            Assert.True(await service.RequestCloseAsync());
            Assert.Single(_interaction.DialogTitles);
        }

        [Fact]
        public async Task SecondStart_WithSavedSettings_ShowsHomePageWithRecentDevice()
        {
            // The documents folder the program's file store finds (XDG_DOCUMENTS_DIR on Linux).
            Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", _documents);
            try
            {
                // The first start saves a unit logged in to and the editor's canvas mode.
                new TestSetup().Initialize();
                var settings = Mvx.IoCProvider.Resolve<IApplicationService>().ApplicationSettings;
                settings.RecentDevices.Add(new RecentDevice("Lobby", "VPS10", "", TestProgram.UnitHost, DateTime.Now));
                settings.EditorPixelMode = PixelMode.Canvas;

                new TestSetup().Initialize();
                var presenter = new TestPresenter();
                Mvx.IoCProvider.RegisterSingleton<IMvxViewPresenter>(presenter);
                // The page the start opens once the licence check has passed.
                await Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<HomePageViewModel, HomePageOptions>(new HomePageOptions());

                var home = Assert.IsType<HomePageViewModel>(presenter.Page);
                Assert.Equal(TestProgram.UnitHost, Assert.IsType<RecentDevice>(Assert.Single(home.RecentDeviceViewModels).RecentItem).Host);
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", null);
            }
        }

        private class TestSetup : Setup
        {
            protected override IMvxMainThreadDispatcher CreateMainThreadDispatcher() => null;

            protected override IMvxViewPresenter CreateViewPresenter() => null;

            protected override void MergeResources()
            {
            }
        }

        /// <summary>
        /// The file store with the documents folder in a temporary folder.
        /// </summary>
        private class TempDocumentsFileStore : FileStore, IFileStore
        {
            private readonly string _documents;

            public TempDocumentsFileStore(string documents)
            {
                _documents = documents;
            }

            public new string GetOrCreateDirectoryInMyDocuments(string directory) =>
                Directory.CreateDirectory(Path.Combine(_documents, directory)).FullName;
        }
    }
}
