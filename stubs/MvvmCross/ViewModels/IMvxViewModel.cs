// Stand-in for MvvmCross (not served by the package registry here): the view-model lifecycle the project calls.
namespace MvvmCross.ViewModels
{
    public interface IMvxViewModel
    {
        /// <summary>
        /// Called once after construction (and Prepare, for a view model that takes a parameter).
        /// </summary>
        void Start();

        /// <summary>
        /// Called when the view showing this view model has been loaded.
        /// </summary>
        void ViewAppeared();
    }

    public interface IMvxViewModel<in TParameter> : IMvxViewModel
    {
        void Prepare(TParameter parameter);
    }
}
