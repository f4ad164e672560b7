// Stand-in for MvvmCross (not served by the package registry here): a view model's named commands, each
// re-evaluated when its can-execute property changes.
using System.ComponentModel;

namespace MvvmCross.Commands
{
    public interface IMvxCommandCollection
    {
        IMvxCommand this[string name] { get; }
    }

    public class MvxCommandCollection : IMvxCommandCollection
    {
        private readonly Dictionary<string, IMvxCommand> _commands = new Dictionary<string, IMvxCommand>();
        private readonly Dictionary<string, List<IMvxCommand>> _canExecuteLookup = new Dictionary<string, List<IMvxCommand>>();

        public MvxCommandCollection(object owner)
        {
            if (owner is INotifyPropertyChanged notifying)
                notifying.PropertyChanged += OnPropertyChanged;
        }

        public IMvxCommand this[string name] => _commands.TryGetValue(name, out var command) ? command : null;

        public void Add(IMvxCommand command, string name, string canExecuteName)
        {
            _commands[name] = command;

            if (string.IsNullOrEmpty(canExecuteName))
                return;

            if (!_canExecuteLookup.TryGetValue(canExecuteName, out var commands))
                _canExecuteLookup[canExecuteName] = commands = new List<IMvxCommand>();
            commands.Add(command);
        }

        // An empty property name means every property changed.
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.PropertyName))
            {
                foreach (var command in _canExecuteLookup.Values.SelectMany(c => c))
                    command.RaiseCanExecuteChanged();
            }
            else if (_canExecuteLookup.TryGetValue(e.PropertyName, out var commands))
            {
                foreach (var command in commands)
                    command.RaiseCanExecuteChanged();
            }
        }
    }
}
