/*
 * Starts the WPF launcher. On startup it loads localized strings, hooks two crash dumpers to
 * unhandled and unobserved-task exceptions, and runs firewall, user-settings and
 * profile-optimization steps. It then keeps the command-line arguments before handing control to
 * MvvmCross. At app start, the crash logger is registered in the IoC container, and a Vendor and
 * the app.config settings are pushed into resolved services. The saved arguments become the start
 * hint.
 */
using MvvmCross;
using MvvmCross.Core;
using MvvmCross.Platforms.Wpf.Views;
using Panther.Core.Helpers;
using Panther.Core.Resources;
using Panther.Core.Services;
using Panther.WPF;
using Panther.WPF.Helpers;
using System;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;

namespace Launcher.WPF
{

    public partial class App : MvxApplication
    {
        private string[] _arguments;
        private CrashConsoleLogDumper _crashConsoleLogDumber;

        public CrashLogger CrashLogger { get; private set; }

        protected override void OnStartup(StartupEventArgs e)
        {
            // Loaded first because the crash log folder and file names below are read from these
            // strings.
            LocalStrings.Manager.Load("Launcher.WPF.Resources.LocalStrings", Assembly.GetExecutingAssembly());

            CrashLogger = new CrashLogger(LocalStrings.DocumentsApplicationFolderName, LocalStrings.DirectoryApplication + "Error.log");
            AppDomain.CurrentDomain.UnhandledException += CrashLogger.CurrentDomain_UnhandledException;
            TaskScheduler.UnobservedTaskException += CrashLogger.TaskScheduler_UnobservedTaskException;

            _crashConsoleLogDumber = new CrashConsoleLogDumper(LocalStrings.DocumentsApplicationFolderName, LocalStrings.DirectoryApplication + "Error.Console.log");
            AppDomain.CurrentDomain.UnhandledException += _crashConsoleLogDumber.CurrentDomain_UnhandledException;
            TaskScheduler.UnobservedTaskException += _crashConsoleLogDumber.TaskScheduler_UnobservedTaskException;

            new AddToFirewallExceptionList().Apply();
            new UserSettingsFileFixer().CheckSettings();
            new ConfigureProfileOptimization().Apply(LocalStrings.DocumentsApplicationFolderName);

            // Kept in a field so GetAppStartHint can return them later as the start hint.
            _arguments = e.Args;
            base.OnStartup(e);
        }

        protected override void RegisterSetup()
        {
            this.RegisterSetupType<Setup>();
        }

        protected override void RunAppStart(object? hint = null)
        {
            // Registered before base.RunAppStart so code resolving ICrashLogger during app start
            // gets this same instance.
            Mvx.IoCProvider.RegisterSingleton<ICrashLogger>(CrashLogger);
            Mvx.IoCProvider.Resolve<IVendorService>().Vendor = new Vendor();
            // Copies every appSettings key and its value into a dictionary; with no keys
            // configured the dictionary is simply empty.
            Mvx.IoCProvider.Resolve<IApplicationService>().AppSettings = ConfigurationManager.AppSettings.AllKeys.ToDictionary(
                n => n,
                n => ConfigurationManager.AppSettings[n]
            );

            base.RunAppStart(hint);
        }

        /// <summary>
        /// Returns the raw argument array, which is null until OnStartup has stored it.
        /// </summary>
        protected override object? GetAppStartHint(object? hint = null) => _arguments;
    }
}
