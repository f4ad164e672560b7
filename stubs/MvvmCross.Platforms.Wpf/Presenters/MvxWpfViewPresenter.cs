// Stand-in for MvvmCross (not served by the package registry here): the WPF view presenter.
using System.Windows;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Platforms.Wpf.Presenters
{
    /// <summary>
    /// On the UI thread: finds the view for the view model's concrete type, builds it through the
    /// container, gives it the view model and presents it. By default a Window is shown and any other
    /// view becomes the main window's content; a setup overrides Present to place views in regions.
    /// </summary>
    public class MvxWpfViewPresenter : IMvxViewPresenter
    {
        public Task<bool> Show(IMvxViewModel viewModel)
        {
            return Application.Current.Dispatcher.Invoke(() =>
            {
                var viewType = Mvx.IoCProvider.Resolve<IMvxViewsContainer>().GetViewType(viewModel.GetType());
                var view = (FrameworkElement)Mvx.IoCProvider.IoCConstruct(viewType);
                ((IMvxView)view).ViewModel = viewModel;
                return Present(view);
            });
        }

        protected virtual Task<bool> Present(FrameworkElement view)
        {
            if (view is Window window)
                window.Show();
            else
                Application.Current.MainWindow.Content = view;

            return Task.FromResult(true);
        }
    }
}
