using MvvmCross;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using MvvmCross.Views;
using Panther.Core.ViewModels;

namespace Panther.Tests
{
    /// <summary>
    /// The view presenter, placing what is shown as MainView does: every view model shown is kept in order; a page
    /// takes the page region (the page shown before hears NavigatingFrom, the new one NavigatingTo), then the page
    /// change is published.
    /// </summary>
    public sealed class TestPresenter : IMvxViewPresenter
    {
        public List<IMvxViewModel> Shown { get; } = new List<IMvxViewModel>();

        public IMvxPageViewModel Page { get; private set; }

        public Task<bool> Show(IMvxViewModel viewModel)
        {
            Shown.Add(viewModel);
            if (viewModel is IMvxPageViewModel page)
            {
                Page?.NavigatingFrom();
                Page = page;
                page.NavigatingTo();
                Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new PageChangedMesssage(this, page));
            }

            return Task.FromResult(true);
        }
    }
}
