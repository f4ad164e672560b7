using System.Reflection;
using System.Windows;
using MvvmCross.Platforms.Wpf.Presenters;
using MvvmCross.Views;

namespace Panther.WPF.Views
{
    /// <summary>
    /// Places a navigated view in the main window's MainView: in the region its [Region] names (Middle when it
    /// names none). MainView's own view model (MainViewModel) goes to the shell itself.
    /// </summary>
    public class RegionViewPresenter : MvxWpfViewPresenter
    {
        private const string DefaultRegion = "Middle";

        protected override Task<bool> Present(FrameworkElement view)
        {
            if (Application.Current.MainWindow is not MainWindow mainWindow)
            {
                return base.Present(view);
            }

            if (view is MainView)
            {
                mainWindow.MainView.ViewModel = ((IMvxView)view).ViewModel;
                return Task.FromResult(true);
            }

            var region = view.GetType().GetCustomAttribute<RegionAttribute>()?.Name ?? DefaultRegion;
            mainWindow.MainView.PresentInRegion(view, region);
            return Task.FromResult(true);
        }
    }
}
