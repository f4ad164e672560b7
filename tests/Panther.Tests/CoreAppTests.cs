using MvvmCross;
using MvvmCross.Navigation;
using Panther.Core;
using Panther.Core.Services;
using Panther.Core.ViewModels;
using Xunit;
using static Panther.Tests.TestProgram;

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
        private readonly TestPresenter _presenter = new TestPresenter();
        private readonly TestInteractionService _interaction = new TestInteractionService();

        public CoreAppTests()
        {
            // The start test shows the shell itself.
            Join(_interaction, _presenter, new TestApplicationService(), shell: false);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        private static IMvxNavigationService Navigation => Mvx.IoCProvider.Resolve<IMvxNavigationService>();

        [Fact]
        public async Task Start_WithoutLicenceKey_ShowsShellAndEvaluationEndedPage()
        {
            await new App().Startup(new[] { Path.Combine(_folder, "wall.cfg") });

            Assert.Equal(
                new[] { typeof(MainViewModel), typeof(MainMenuViewModel), typeof(HeaderViewModel), typeof(StatusBarViewModel), typeof(EvaluationEndedPageViewModel) },
                _presenter.Shown.Select(v => v.GetType()));
            Assert.Null(Mvx.IoCProvider.Resolve<IApplicationService>().LicenseInfo);
        }

        [Fact]
        public async Task HomePage_WithFileArgument_LoadsConfigurationAndShowsLandingPage()
        {
            var file = Path.Combine(_folder, "wall.cfg");
            await NewConfigurationAsync("Atrium wall");
            await Mvx.IoCProvider.Resolve<IConfigurationService>().SaveAsync(file);
            await Mvx.IoCProvider.Resolve<IConfigurationService>().LoadBlankAsync();
            _presenter.Shown.Clear();

            // The page the start opens once the licence check has passed.
            await Navigation.Navigate<HomePageViewModel, HomePageOptions>(new HomePageOptions { Args = new[] { file } });

            var configurationService = Mvx.IoCProvider.Resolve<IConfigurationService>();
            await Until(() => _presenter.Shown.Count > 1);
            Assert.IsType<HomePageViewModel>(_presenter.Shown[0]);
            Assert.Equal("Atrium wall", configurationService.Configuration.Name);
            Assert.Equal(file, configurationService.Configuration.FileName);
            Assert.True(_presenter.Shown[1] is WallEditorPageViewModel or IDashboardPageViewModel);
        }
    }
}
