using System.ComponentModel;
using System.Windows;
using MvvmCross;
using Panther.Core.Services;
using Panther.WPF.Views;

namespace Panther.WPF
{
    /// <summary>
    /// The program's window (App.xaml's StartupUri): its Content is the MainView shell, into which the presenter
    /// places the pages. Closing asks IApplicationService.RequestCloseAsync first and saves the window state and the
    /// application settings once it is allowed.
    /// </summary>
    public partial class MainWindow : Window
    {
        private bool _closeConfirmed;

        public MainWindow()
        {
            InitializeComponent();
            Loaded += MainWindow_Loaded;
            Closing += MainWindow_Closing;
        }

        public MainView MainView => (MainView)Content;

        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            Loaded -= MainWindow_Loaded;
            if (Mvx.IoCProvider?.TryResolve(typeof(IApplicationService), out var service) == true)
            {
                ((IApplicationService)service).LoadWindowState();
            }
        }

        private async void MainWindow_Closing(object sender, CancelEventArgs e)
        {
            if (_closeConfirmed || Mvx.IoCProvider?.TryResolve(typeof(IApplicationService), out var service) != true)
            {
                return;
            }

            // The question is asynchronous: the first close is cancelled and repeated once it is answered yes.
            e.Cancel = true;
            var applicationService = (IApplicationService)service;
            if (await applicationService.RequestCloseAsync())
            {
                applicationService.SaveWindowState();
                applicationService.Save();
                _closeConfirmed = true;
                Close();
            }
        }
    }
}
