/*
 * Sets up the core application in two phases run by MvvmCross. Initialize registers the core
 * services, mostly as singletons and in dependency order. Startup navigates to the four shell view
 * models and checks the licence. It then opens either the evaluation-ended page or the home page
 * with the start arguments. The licence result is stored on the application service, and its
 * expiry shows as text on the shell view model.
 */
using System;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.IoC;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Panther.Core.Devices;
using Panther.Core.Licence;
using Panther.Core.Providers;
using Panther.Core.Resources;
using Panther.Core.Services;
using Panther.Core.Stores.IO;
using Panther.Core.ViewModels;

namespace Panther.Core
{
    /// <summary>
    /// The core application: registers the core services, and at start shows the shell (main view, menu,
    /// header and status bar), checks the licence, then opens the home page with the start arguments.
    /// The platform registers IApplicationService and IInteractionService before Initialize runs.
    /// </summary>
    public class App : IMvxApplication
    {
        public void Initialize()
        {
            var ioc = Mvx.IoCProvider;

            // A messenger registered earlier is kept, so every consumer shares one hub.
            if (!ioc.CanResolve<IMvxMessenger>())
            {
                ioc.RegisterSingleton<IMvxMessenger>(new MvxMessengerHub());
            }

            // Constructed in dependency order: each service gets what is registered before it.
            ioc.ConstructAndRegisterSingleton<IObjectCreator, MvxObjectCreator>();
            ioc.ConstructAndRegisterSingleton<IDateTimeProvider, DateTimeProvider>();
            ioc.ConstructAndRegisterSingleton<IDisplayUnitsProvider, DisplayUnitsProvider>();
            ioc.ConstructAndRegisterSingleton<IFileStore, FileStore>();
            ioc.ConstructAndRegisterSingleton<IUsageReportingService, UsageReportingService>();
            ioc.ConstructAndRegisterSingleton<ClipboardService, ClipboardService>();
            ioc.ConstructAndRegisterSingleton<IVendorService, VendorService>();
            ioc.ConstructAndRegisterSingleton<IProductService, ProductService>();
            ioc.ConstructAndRegisterSingleton<IDeviceManagerService, DeviceManagerService>();

            // Also registered under its concrete type, so code resolving ConfigurationService
            // directly gets the same instance as the interface.
            var configurationService = ioc.ConstructAndRegisterSingleton<IConfigurationService, ConfigurationService>();
            ioc.RegisterSingleton((ConfigurationService)configurationService);

            ioc.ConstructAndRegisterSingleton<ISnapManagerService, SnapManagerService>();
            ioc.ConstructAndRegisterSingleton<IEditorItemService, EditorItemService>();
            ioc.ConstructAndRegisterSingleton<IDeviceDiscoveryService, DeviceDiscoveryService>();
            ioc.ConstructAndRegisterSingleton<IFtpClientService, FtpClientService>();
            ioc.ConstructAndRegisterSingleton<IFirmwareUpdateManagerService, FirmwareUpdateManagerService>();
            ioc.ConstructAndRegisterSingleton<IEquipmentManagerService, EquipmentManagerService>();
            ioc.ConstructAndRegisterSingleton<IConfigurationExportService, ConfigurationExportService>();
            ioc.ConstructAndRegisterSingleton<IUserCertificateInstallService, UserCertificateInstallService>();
            // Registered as types rather than singletons, so each resolve of these two services
            // builds a new instance.
            ioc.RegisterType<IPreviewVideoService, PreviewVideoService>();
            ioc.RegisterType<ISerializeManager, DeviceConfigurationSerializer>();
        }

        public async Task Startup(object hint)
        {
            var ioc = Mvx.IoCProvider;
            var navigationService = ioc.Resolve<IMvxNavigationService>();
            var application = ioc.Resolve<IApplicationService>();

            // The session is recorded before navigation, so it counts even when the licence check
            // fails.
            ioc.Resolve<IUsageReportingService>().SessionStarted();

            // The shell view model is kept, so that the licence text can reach the title.
            var mainViewModel = ioc.IoCConstruct<MainViewModel>();
            ioc.RegisterSingleton(mainViewModel);
            // The shell parts are shown before the licence check, so they are in place whichever
            // page follows.
            await navigationService.Navigate<MainViewModel>();
            await navigationService.Navigate<MainMenuViewModel>();
            await navigationService.Navigate<HeaderViewModel>();
            await navigationService.Navigate<StatusBarViewModel>();

            // On failure, LicenseInfo is not set and the home page is never opened.
            if (!TryValidateLicense(application, out var licenseInfo))
            {
                await navigationService.Navigate<EvaluationEndedPageViewModel>();
                return;
            }

            application.LicenseInfo = licenseInfo;
            // Only a key with an expiry date shows text, formatted as a short date in the current
            // culture. A key without one leaves the text empty.
            mainViewModel.LicenseText = licenseInfo.ExpiryDate is DateOnly expiryDate ? $"Trial until {expiryDate:d}" : "";

            // A hint that is not a string array gives null Args.
            await navigationService.Navigate<HomePageViewModel, HomePageOptions>(new HomePageOptions { Args = hint as string[] });
        }

        /// <summary>
        /// Validates the key stored for this application and version; a missing, invalid or expired key fails.
        /// </summary>
        private static bool TryValidateLicense(IApplicationService application, out LicenseInfo licenseInfo)
        {
            try
            {
                var licenseManager = new LicenseManager(LocalStrings.ApplicationName, application.ApplicationVersion);
                // A failed validation is signalled by throwing, so reaching the next line means
                // the key is valid.
                licenseManager.ValidateLicense(licenseManager.GetKey(), out licenseInfo);
                return true;
            }
            catch (Exception ex)
            {
                // Any exception, including one from reading the key, is logged and treated as a
                // failed check.
                MvxOldLog.TaggedError("Licence", "Licence check failed", ex);
                licenseInfo = null;
                return false;
            }
        }
    }
}
