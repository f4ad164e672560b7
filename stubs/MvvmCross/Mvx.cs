// Stand-in for MvvmCross (not served by the package registry here): only what the project calls.
using MvvmCross.IoC;

namespace MvvmCross
{
    /// <summary>
    /// The process-wide container; set by the setup (or a test) before anything resolves.
    /// </summary>
    public static class Mvx
    {
        public static IMvxIoCProvider IoCProvider { get; set; }

        public static T Resolve<T>() where T : class
        {
            return IoCProvider.Resolve<T>();
        }
    }
}
