// Stand-in for MvvmCross (not served by the package registry here): the WPF setup.
using System.Windows;
using System.Windows.Threading;
using MvvmCross.Base;
using MvvmCross.Core;
using MvvmCross.IoC;
using MvvmCross.Platforms.Wpf.Presenters;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Platforms.Wpf.Core
{
    /// <summary>
    /// Adds to the base sequence the WPF dispatcher as main thread and a view presenter
    /// (override CreateViewPresenter to place views elsewhere); the core app is built through the container.
    /// </summary>
    public abstract class MvxWpfSetup<TApplication> : MvxSetup
        where TApplication : class, IMvxApplication
    {
        protected override IMvxMainThreadDispatcher CreateMainThreadDispatcher()
        {
            return new MvxWpfMainThreadDispatcher(Application.Current.Dispatcher);
        }

        protected override IMvxViewPresenter CreateViewPresenter()
        {
            return new MvxWpfViewPresenter();
        }

        protected override IMvxApplication CreateApp(IMvxIoCProvider iocProvider)
        {
            return iocProvider.IoCConstruct<TApplication>();
        }
    }

    /// <summary>
    /// Runs at once on the UI thread, otherwise queues the action there without waiting.
    /// </summary>
    public class MvxWpfMainThreadDispatcher : IMvxMainThreadDispatcher
    {
        private readonly Dispatcher _dispatcher;

        public MvxWpfMainThreadDispatcher(Dispatcher dispatcher)
        {
            _dispatcher = dispatcher;
        }

        public void ExecuteOnMainThread(Action action)
        {
            if (_dispatcher.CheckAccess())
                action();
            else
                _dispatcher.BeginInvoke(action);
        }
    }
}
