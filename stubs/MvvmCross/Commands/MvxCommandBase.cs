// Stand-in for MvvmCross (not served by the package registry here): shared CanExecuteChanged raising.
using MvvmCross.Base;

namespace MvvmCross.Commands
{
    public abstract class MvxCommandBase
    {
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Raised on the main thread, since the UI re-reads CanExecute in its handler.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            MvxMainThread.Execute(() => CanExecuteChanged?.Invoke(this, EventArgs.Empty));
        }
    }
}
