using System.Threading.Tasks;
using Panther.Core.MVVM;

namespace Panther.Core.Features
{
    /// <summary>
    /// An editor tool that is on or off. The state it is built with is its default; Capture keeps
    /// the current state for a later Restore.
    /// </summary>
    public abstract class Feature : ObservableObject, IFeature
    {
        private bool _isEnabled;
        private bool? _defaultIsEnabled;
        private bool _capturedIsEnabled;

        public bool IsEnabled
        {
            get => _isEnabled;
            set
            {
                _defaultIsEnabled ??= value;
                if (_isEnabled != value)
                {
                    _isEnabled = value;
                    RaisePropertyChanged();
                }
            }
        }

        public Task Enable()
        {
            IsEnabled = true;
            return Task.CompletedTask;
        }

        public Task Disable()
        {
            IsEnabled = false;
            return Task.CompletedTask;
        }

        public Task ResetToDefault()
        {
            IsEnabled = _defaultIsEnabled ?? false;
            return Task.CompletedTask;
        }

        public Task Capture()
        {
            _capturedIsEnabled = IsEnabled;
            return Task.CompletedTask;
        }

        public Task Restore()
        {
            IsEnabled = _capturedIsEnabled;
            return Task.CompletedTask;
        }
    }
}
