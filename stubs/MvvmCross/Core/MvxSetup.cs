// Stand-in for MvvmCross (not served by the package registry here): the start-up sequence a platform
// setup follows.
using MvvmCross.Base;
using MvvmCross.IoC;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Core
{
    /// <summary>
    /// Initialize creates the container (Mvx.IoCProvider), sets the main-thread dispatcher, registers
    /// the messenger, views container, presenter and navigation service, then builds the core app
    /// through the container and calls its Initialize. StartApp calls the app's Startup.
    /// </summary>
    public abstract class MvxSetup
    {
        private static Func<MvxSetup> _factory;
        private static MvxSetup _instance;

        public static void RegisterSetupType<TSetup>() where TSetup : MvxSetup, new()
        {
            _factory = () => new TSetup();
        }

        /// <summary>
        /// The registered setup, initialised on first use.
        /// </summary>
        public static MvxSetup EnsureInitialized()
        {
            if (_instance == null)
            {
                if (_factory == null)
                    throw new InvalidOperationException("No setup type registered: call RegisterSetupType<TSetup>() first");

                _instance = _factory();
                _instance.Initialize();
            }

            return _instance;
        }

        public IMvxApplication App { get; private set; }

        public virtual void Initialize()
        {
            var ioc = CreateIocProvider();
            Mvx.IoCProvider = ioc;
            ioc.RegisterSingleton(ioc);

            MvxMainThread.Dispatcher = CreateMainThreadDispatcher();
            ioc.RegisterSingleton<IMvxMessenger>(new MvxMessengerHub());
            ioc.RegisterSingleton(CreateViewsContainer());
            var presenter = CreateViewPresenter();
            if (presenter != null)
                ioc.RegisterSingleton(presenter);
            ioc.RegisterSingleton<IMvxNavigationService>(new MvxNavigationService(ioc));

            InitializeFirstChance(ioc);

            App = CreateApp(ioc);
            ioc.RegisterSingleton(App);
            App.Initialize();

            InitializeLastChance(ioc);
        }

        public virtual Task StartApp(object hint)
        {
            return App.Startup(hint);
        }

        protected virtual IMvxIoCProvider CreateIocProvider() => new MvxIoCContainer();

        protected virtual IMvxMainThreadDispatcher CreateMainThreadDispatcher() => null;

        protected virtual IMvxViewsContainer CreateViewsContainer() => new MvxViewsContainer();

        protected virtual IMvxViewPresenter CreateViewPresenter() => null;

        /// <summary>
        /// Registrations the app's Initialize relies on.
        /// </summary>
        protected virtual void InitializeFirstChance(IMvxIoCProvider iocProvider)
        {
        }

        protected virtual void InitializeLastChance(IMvxIoCProvider iocProvider)
        {
        }

        protected abstract IMvxApplication CreateApp(IMvxIoCProvider iocProvider);
    }

    public static class MvxSetupExtensions
    {
        public static void RegisterSetupType<TSetup>(this object platformApplication) where TSetup : MvxSetup, new()
        {
            MvxSetup.RegisterSetupType<TSetup>();
        }
    }
}
