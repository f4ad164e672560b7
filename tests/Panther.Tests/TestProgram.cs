using Device;
using MvvmCross;
using MvvmCross.IoC;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using MvvmCross.Views;
using Panther.Core;
using Panther.Core.Devices;
using Panther.Core.Networking;
using Panther.Core.Resources;
using Panther.Core.Services;
using Panther.Core.ViewModels;
using Panther.Core.ViewModels.ConfigurationEditor;
using Panther.WPF.Services;
using Xunit;

namespace Panther.Tests
{
    /// <summary>
    /// The program as the launcher and Setup join it, in a new container: the core App, Setup's services after it and
    /// the launcher's vendor; the platform's parts are the test's: the user (dialogs), the presenter and the
    /// application service (Panther.WPF's own when none is given). What the tests then do through it.
    /// </summary>
    public static class TestProgram
    {
        /// <summary>
        /// The host a user types for the stand-in unit (the TCP connection, registered at the stand-in's port).
        /// </summary>
        public const string UnitHost = "127.0.0.1" + IEthernetConnection.ConnectionPortID;

        public static readonly TimeSpan Patience = TimeSpan.FromSeconds(15);

        // A 1x1 white PNG, standing in for the company logo and the rendered configuration.
        public static readonly byte[] BlankPng = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4//8/AAX+Av4N70a4AAAAAElFTkSuQmCC");

        static TestProgram()
        {
            // As the launcher does at start: its vendor strings (the card types it offers) before the core's.
            LocalStrings.Manager.Load("Launcher.WPF.Resources.LocalStrings", typeof(TestProgram).Assembly);
        }

        public static MvxIoCContainer Join(IInteractionService user, TestPresenter presenter = null, IApplicationService application = null)
        {
            var ioc = new MvxIoCContainer();
            Mvx.IoCProvider = ioc;
            ioc.RegisterSingleton<IMvxIoCProvider>(ioc);
            ioc.RegisterSingleton<IMvxMessenger>(new MvxMessengerHub());
            ioc.RegisterSingleton<IMvxViewPresenter>(presenter ?? new TestPresenter());
            ioc.RegisterSingleton<IMvxNavigationService>(new MvxNavigationService(ioc));
            ioc.RegisterSingleton<IInteractionService>(user);
            if (application != null)
            {
                ioc.RegisterSingleton(application);
            }
            else
            {
                ioc.ConstructAndRegisterSingleton<IApplicationService, ApplicationService>();
            }

            new App().Initialize();
            // As Setup does after the App's registrations.
            ioc.ConstructAndRegisterSingleton<IConsoleMessageService, ConsoleMessageService>();
            ioc.ConstructAndRegisterSingleton<IEncoder100Service, Encoder100Service>();
            ioc.ConstructAndRegisterSingleton<IEztvServerService, EztvServerService>();
            ioc.Resolve<IVendorService>().Vendor = new Launcher.WPF.Vendor();
            return ioc;
        }

        public static async Task Until(Func<bool> condition)
        {
            var end = DateTime.UtcNow + Patience;
            while (!condition())
            {
                Assert.True(DateTime.UtcNow < end, "timed out");
                await Task.Delay(20);
            }
        }

        /// <summary>
        /// A value in the stand-in unit's state, null where it has none.
        /// </summary>
        public static string Value(this Unit unit, string path)
        {
            lock (unit.Lock)
            {
                return unit.State.Find(path)?.Value;
            }
        }

        /// <summary>
        /// The page, navigated to as the program navigates.
        /// </summary>
        public static async Task<T> ShowAsync<T>() where T : IMvxViewModel
        {
            await Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<T>();
            return Assert.IsType<T>(Presenter.Page);
        }

        /// <summary>
        /// What the home page's "new configuration" command opens, with its first configuration made.
        /// </summary>
        public static async Task<ConfigurationEditorPageViewModel> OpenConfigurationEditorAsync()
        {
            await (await ShowAsync<HomePageViewModel>()).ConfigurationNew();
            var editor = Assert.IsType<ConfigurationEditorPageViewModel>(Presenter.Page);
            await Until(() => editor.Current != null);
            return editor;
        }

        /// <summary>
        /// A new VPS10 configuration, made in the configuration editor the home page opens and accepted there.
        /// </summary>
        public static async Task<DeviceConfiguration> NewConfigurationAsync(string name)
        {
            var editor = await OpenConfigurationEditorAsync();
            editor.ConfigurationName = name;
            await editor.AcceptNewConfiguration();
            return Mvx.IoCProvider.Resolve<IConfigurationService>().Configuration;
        }

        /// <summary>
        /// Logs in to the unit at the host typed as the login dialog does (DeviceManagerService's connect), the device
        /// starting from a blank configuration.
        /// </summary>
        public static async Task<IDeviceManagerService> LogInAsync(string password, bool forFirmwareUpdate = false, string host = UnitHost)
        {
            // The service loads its own blank configuration at start without awaiting it.
            var configurations = Mvx.IoCProvider.Resolve<IConfigurationService>();
            await Until(() => configurations.Configuration != null);
            await configurations.LoadBlankAsync();
            var devices = Mvx.IoCProvider.Resolve<IDeviceManagerService>();
            devices.DeviceContext.Device.Configuration = configurations.Configuration;
            await devices.ConnectAsync(host, "admin", password, false, !forFirmwareUpdate, forFirmwareUpdate);
            return devices;
        }

        private static TestPresenter Presenter => (TestPresenter)Mvx.IoCProvider.Resolve<IMvxViewPresenter>();
    }
}
