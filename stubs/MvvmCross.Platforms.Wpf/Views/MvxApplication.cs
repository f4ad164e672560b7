// Stand-in for MvvmCross (not served by the package registry here): the WPF application that runs the setup.
using System.Windows;
using MvvmCross.Core;

namespace MvvmCross.Platforms.Wpf.Views
{
    /// <summary>
    /// The constructor calls RegisterSetup; OnStartup initialises the registered setup (before the
    /// StartupUri window is built); the first activation runs the app start with GetAppStartHint's hint.
    /// </summary>
    public class MvxApplication : Application
    {
        private bool _appStarted;

        public MvxApplication()
        {
            RegisterSetup();
        }

        protected virtual void RegisterSetup()
        {
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            MvxSetup.EnsureInitialized();
        }

        protected override void OnActivated(EventArgs e)
        {
            if (!_appStarted)
            {
                _appStarted = true;
                RunAppStart();
            }

            base.OnActivated(e);
        }

        protected virtual void RunAppStart(object hint = null)
        {
            StartApp(GetAppStartHint(hint));
        }

        protected virtual object GetAppStartHint(object hint = null)
        {
            return hint;
        }

        // A failing start surfaces on the dispatcher, where the unhandled-exception handlers see it.
        private async void StartApp(object hint)
        {
            await MvxSetup.EnsureInitialized().StartApp(hint);
        }
    }
}
