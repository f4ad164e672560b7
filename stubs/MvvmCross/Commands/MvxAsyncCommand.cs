// Stand-in for MvvmCross (not served by the package registry here): commands running a Task. Unless
// concurrent executions are allowed, the command cannot execute while a run is in progress.
namespace MvvmCross.Commands
{
    public abstract class MvxAsyncCommandBase : MvxCommandBase, IMvxCommand
    {
        private readonly bool _allowConcurrentExecutions;
        private int _running;

        protected MvxAsyncCommandBase(bool allowConcurrentExecutions)
        {
            _allowConcurrentExecutions = allowConcurrentExecutions;
        }

        public bool IsRunning => Volatile.Read(ref _running) > 0;

        public bool CanExecute(object parameter)
        {
            if (!_allowConcurrentExecutions && IsRunning)
                return false;
            return CanExecuteImpl(parameter);
        }

        public bool CanExecute() => CanExecute(null);

        // Exceptions of the run surface on the caller's synchronization context, as any async handler's do.
        public async void Execute(object parameter) => await ExecuteAsync(parameter);

        public void Execute() => Execute(null);

        public async Task ExecuteAsync(object parameter = null)
        {
            if (!CanExecute(parameter))
                return;

            Interlocked.Increment(ref _running);
            RaiseCanExecuteChanged();
            try
            {
                await ExecuteImpl(parameter);
            }
            finally
            {
                Interlocked.Decrement(ref _running);
                RaiseCanExecuteChanged();
            }
        }

        protected abstract bool CanExecuteImpl(object parameter);

        protected abstract Task ExecuteImpl(object parameter);
    }

    public class MvxAsyncCommand : MvxAsyncCommandBase
    {
        private readonly Func<Task> _execute;
        private readonly Func<bool> _canExecute;

        public MvxAsyncCommand(Func<Task> execute, Func<bool> canExecute = null, bool allowConcurrentExecutions = false)
            : base(allowConcurrentExecutions)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        protected override bool CanExecuteImpl(object parameter) => _canExecute == null || _canExecute();

        protected override Task ExecuteImpl(object parameter) => _execute();
    }

    public class MvxAsyncCommand<T> : MvxAsyncCommandBase
    {
        private readonly Func<T, CancellationToken, Task> _execute;
        private readonly Func<T, bool> _canExecute;

        public MvxAsyncCommand(Func<T, Task> execute, Func<T, bool> canExecute = null, bool allowConcurrentExecutions = false)
            : this(execute == null ? null : (p, _) => execute(p), canExecute, allowConcurrentExecutions)
        {
        }

        public MvxAsyncCommand(Func<T, CancellationToken, Task> execute, Func<T, bool> canExecute = null, bool allowConcurrentExecutions = false)
            : base(allowConcurrentExecutions)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        protected override bool CanExecuteImpl(object parameter) => _canExecute == null || _canExecute(MvxCommand<T>.Convert(parameter));

        /// <summary>
        /// The token here is always CancellationToken.None, so a delegate that takes one is never
        /// cancelled; MvvmCross passes a token that the command's Cancel method cancels.
        /// </summary>
        protected override Task ExecuteImpl(object parameter) => _execute(MvxCommand<T>.Convert(parameter), CancellationToken.None);
    }
}
