using System.Windows;
using MvvmCross.IoC;
using MvvmCross.Platforms.Wpf.Core;
using MvvmCross.Views;
using Panther.Core.Networking;
using Panther.Core.Services;
using Panther.Core.Services.Debugging;
using Panther.WPF.Networking;
using Panther.WPF.Services;
using Panther.WPF.Services.Debugging;
using Panther.WPF.Views;

namespace Panther.WPF
{
    /// <summary>
    /// The WPF setup of the core App: before the App's Initialize it merges the program's resources into the
    /// application and registers what the core asks of the platform (interaction, application service, kiosk
    /// mode, the connections, made anew on each connect); after it, the Windows clipboard in place of the core's and the
    /// services that are built on the core's.
    /// The presenter places the views in MainView's regions.
    /// </summary>
    public class Setup : MvxWpfSetup<Core.App>
    {
        private const string ResourcesUri = "pack://application:,,,/Panther.WPF;component/Resources/PantherResources.xaml";

        protected override IMvxViewPresenter CreateViewPresenter()
        {
            return new RegionViewPresenter();
        }

        protected override void InitializeFirstChance(IMvxIoCProvider iocProvider)
        {
            base.InitializeFirstChance(iocProvider);

            MergeResources();

            if (KioskSerivce.ShouldEnable)
            {
                iocProvider.ConstructAndRegisterSingleton<IKioskSerivce, KioskSerivce>();
                iocProvider.ConstructAndRegisterSingleton<IInteractionService, KioskInteractionService>();
                iocProvider.ConstructAndRegisterSingleton<IApplicationService, KioskApplicationService>();
            }
            else
            {
                iocProvider.ConstructAndRegisterSingleton<IInteractionService, InteractionService>();
                iocProvider.ConstructAndRegisterSingleton<IApplicationService, ApplicationService>();
            }

            iocProvider.RegisterType<ISerialConnection, SerialConnection>();
            iocProvider.RegisterType<IEthernetConnection, EthernetConnection>();
            iocProvider.RegisterType<ISignalRConnection, SignalRConnection>();
        }

        protected virtual void MergeResources()
        {
            Application.Current?.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri(ResourcesUri) });
        }

        protected override void InitializeLastChance(IMvxIoCProvider iocProvider)
        {
            base.InitializeLastChance(iocProvider);

            // Replaces the core's clipboard before any view model takes it.
            iocProvider.ConstructAndRegisterSingleton<ClipboardService, WpfClipboardService>();
            iocProvider.ConstructAndRegisterSingleton<IConsoleMessageService, ConsoleMessageService>();
            iocProvider.ConstructAndRegisterSingleton<IDebugService, DebugService>();
            iocProvider.ConstructAndRegisterSingleton<IPantherServerWatchDogService, PantherServerWatchDogService>();
            iocProvider.ConstructAndRegisterSingleton<IEncoder100Service, Encoder100Service>();
            iocProvider.ConstructAndRegisterSingleton<IEztvServerService, EztvServerService>();
        }
    }
}
