// Stand-in for MvvmCross (not served by the package registry here): view-model navigation.
using MvvmCross.IoC;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Navigation
{
    public interface IMvxNavigationService
    {
        Task<bool> Navigate<TViewModel>() where TViewModel : IMvxViewModel;

        Task<bool> Navigate<TViewModel, TParameter>(TParameter param) where TViewModel : IMvxViewModel<TParameter>;

        Task<bool> Navigate(Type viewModelType);
    }

    /// <summary>
    /// Creates the view model through the container (a registered type, such as an interface, is
    /// resolved; any other is constructed with injection), prepares and starts it, then hands it to
    /// the presenter registered in the container, if any.
    /// </summary>
    public class MvxNavigationService : IMvxNavigationService
    {
        private readonly IMvxIoCProvider _ioc;

        public MvxNavigationService(IMvxIoCProvider ioc)
        {
            _ioc = ioc;
        }

        public Task<bool> Navigate<TViewModel>() where TViewModel : IMvxViewModel
        {
            return Navigate(typeof(TViewModel));
        }

        public Task<bool> Navigate<TViewModel, TParameter>(TParameter param) where TViewModel : IMvxViewModel<TParameter>
        {
            var viewModel = (TViewModel)Create(typeof(TViewModel));
            viewModel.Prepare(param);
            return StartAndShow(viewModel);
        }

        public Task<bool> Navigate(Type viewModelType)
        {
            return StartAndShow(Create(viewModelType));
        }

        private IMvxViewModel Create(Type viewModelType)
        {
            var created = _ioc.TryResolve(viewModelType, out var resolved) ? resolved : _ioc.IoCConstruct(viewModelType);
            return created as IMvxViewModel
                ?? throw new ArgumentException($"{viewModelType.FullName} is not a view model", nameof(viewModelType));
        }

        private Task<bool> StartAndShow(IMvxViewModel viewModel)
        {
            viewModel.Start();
            return _ioc.TryResolve(typeof(IMvxViewPresenter), out var presenter)
                ? ((IMvxViewPresenter)presenter).Show(viewModel)
                : Task.FromResult(true);
        }
    }
}
