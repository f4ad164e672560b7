// Stand-in for MvvmCross (not served by the package registry here): a view showing a view model.
using MvvmCross.ViewModels;

namespace MvvmCross.Views
{
    public interface IMvxView
    {
        IMvxViewModel ViewModel { get; set; }
    }
}
