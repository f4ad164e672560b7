// Stand-in for MvvmCross (not served by the package registry here): the core app the setup drives.
namespace MvvmCross.ViewModels
{
    /// <summary>
    /// The setup builds the app through the container, calls Initialize once all platform services
    /// are registered, then Startup with the platform's start hint (for WPF, the command-line arguments).
    /// Startup navigates to the first view model.
    /// </summary>
    public interface IMvxApplication
    {
        void Initialize();

        Task Startup(object hint);
    }
}
