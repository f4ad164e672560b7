// Stand-in for MvvmCross (not served by the package registry here): synchronous delegate commands.
namespace MvvmCross.Commands
{
    public class MvxCommand : MvxCommandBase, IMvxCommand
    {
        private readonly Action _execute;
        private readonly Func<bool> _canExecute;

        public MvxCommand(Action execute, Func<bool> canExecute = null)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        public bool CanExecute(object parameter) => CanExecute();

        public bool CanExecute() => _canExecute == null || _canExecute();

        public void Execute(object parameter) => Execute();

        public void Execute()
        {
            if (CanExecute())
                _execute();
        }
    }

    public class MvxCommand<T> : MvxCommandBase, IMvxCommand
    {
        private readonly Action<T> _execute;
        private readonly Func<T, bool> _canExecute;

        public MvxCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        public bool CanExecute(object parameter) => _canExecute == null || _canExecute(Convert(parameter));

        public bool CanExecute() => CanExecute(null);

        public void Execute(object parameter)
        {
            if (CanExecute(parameter))
                _execute(Convert(parameter));
        }

        public void Execute() => Execute(null);

        internal static T Convert(object parameter) => parameter == null ? default : (T)parameter;
    }
}
