/*
 * Hosts pages in named content controls: PresentInRegion swaps a control's content, running
 * leaving hooks on the outgoing view and view model before entering hooks on the incoming ones,
 * then announces the change over the messenger.
 */
using MvvmCross;
using MvvmCross.Core;
using MvvmCross.Platforms.Wpf.Views;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using MvvmCross.Views;
using Panther.Core.ViewModels;
using Panther.WPF.Services;

namespace Panther.WPF.Views
{
    public partial class MainView
    {
        public MainView()
        {
            InitializeComponent();
        }


        public void PresentInRegion(System.Windows.FrameworkElement frameworkElement, string regionName)
        {
            // The region name must match a named element in this view's markup.
            var contentControl = this.FindName(regionName) as System.Windows.Controls.ContentControl;
            var view = frameworkElement as IMvxView;
            var viewModel = view.ViewModel as IMvxPageViewModel;

            if (contentControl?.Content != null)
            {
                var presentedView = contentControl.Content as IMvxView;
                var presentedModel = presentedView.ViewModel as IMvxPageViewModel;

                (presentedView as IMvxPageView)?.NavigatingFrom();
                presentedModel?.NavigatingFrom();

                // Cleared only after both leaving hooks have run, so they can still reach their
                // view model.
                presentedView.ViewModel = null;
            }

            (view as IMvxPageView)?.NavigatingTo();
            viewModel?.NavigatingTo();

            contentControl.Content = frameworkElement;

            // Subscribers receive the new page's view model, which is null when the view's model
            // is not a page view model.
            Mvx.IoCProvider.Resolve<IMvxMessenger>()?.Publish(new PageChangedMesssage(this, viewModel));
        }
    }
}
