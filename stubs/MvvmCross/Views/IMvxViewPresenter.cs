// Stand-in for MvvmCross (not served by the package registry here): the hook that shows a view model.
using MvvmCross.ViewModels;

namespace MvvmCross.Views
{
    /// <summary>
    /// The platform part implements this (finding and placing the view); with none registered the
    /// navigation service only creates the view model.
    /// </summary>
    public interface IMvxViewPresenter
    {
        Task<bool> Show(IMvxViewModel viewModel);
    }
}
