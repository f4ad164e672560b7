// Stand-in for MvvmCross (not served by the package registry here): the main-thread hook the platform sets.
namespace MvvmCross.Base
{
    public interface IMvxMainThreadDispatcher
    {
        void ExecuteOnMainThread(Action action);
    }

    public static class MvxMainThread
    {
        /// <summary>
        /// Set by the platform setup; with none set (as in tests) actions run on the calling thread.
        /// </summary>
        public static IMvxMainThreadDispatcher Dispatcher { get; set; }

        public static void Execute(Action action)
        {
            var dispatcher = Dispatcher;
            if (dispatcher == null)
                action();
            else
                dispatcher.ExecuteOnMainThread(action);
        }
    }
}
