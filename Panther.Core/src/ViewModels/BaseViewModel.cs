/*
 * Base for the view models: services are set through the container's property injection, Start and
 * ViewAppeared are empty hooks, and Dispose runs OnDisposeManaged at most once. Commands are built
 * from the view model's own methods on first read. Validation errors are kept per property name
 * and reported through INotifyDataErrorInfo. AddError, RemoveError and ClearErrors all end in
 * OnErrorsChanged, which raises ErrorsChanged and, when asked, PropertyChanged for HasErrors and
 * ErrorMessage.
 */
using System.Collections;
using System.ComponentModel;
using Cirrious.MvvmCross.ViewModels;
using MvvmCross.Commands;
using MvvmCross.IoC;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Panther.Core.Helpers;
using Panther.Core.MVVM;
using Panther.Core.Services;

namespace Panther.Core.ViewModels
{
    /// <summary>
    /// Base of the view models: the injected services, the commands made from the [WCCommand]
    /// methods, validation errors and the dispose hook.
    /// </summary>
    public abstract class BaseViewModel : ObservableObject, IMvxViewModel, IDisposable, INotifyDataErrorInfo
    {
        /// <summary>
        /// Stays null until Commands is first read, then holds that one collection.
        /// </summary>
        private IMvxCommandCollection _commands;
        /// <summary>
        /// Keyed by property name; each stored list holds at least one message, because a list is
        /// only created in AddError just before a new message goes into it. Dictionary keys cannot
        /// be null, so AddError and RemoveError need a non-null name.
        /// </summary>
        private readonly Dictionary<string, List<string>> _errors = new Dictionary<string, List<string>>();
        private bool _disposed;

        #region Services

        /// <summary>
        /// These are set by the container after construction, so they are not yet available inside
        /// a constructor.
        /// </summary>
        [MvxInject]
        public IMvxMessenger Messenger { get; set; }

        [MvxInject]
        public IUsageReportingService UsageReporting { get; set; }

        [MvxInject]
        public IDeviceManagerService DeviceManagerService { get; set; }

        [MvxInject]
        public IConfigurationService ConfigurationService { get; set; }

        [MvxInject]
        public IInteractionService InteractionService { get; set; }

        [MvxInject]
        public IApplicationService Application { get; set; }

        [MvxInject]
        public IMvxNavigationService NavigationService { get; set; }

        [MvxInject]
        public IProductService ProductService { get; set; }

        [MvxInject]
        public IEncoder100Service Encoder100Service { get; set; }

        [MvxInject]
        public IEquipmentManagerService EquipmentManagerService { get; set; }

        [MvxInject]
        public IVendorService VendorService { get; set; }

        [MvxInject]
        public ICrashLogger CrashLogger { get; set; }

        [MvxInject]
        public IEztvServerService EztvServerService { get; set; }

        [MvxInject]
        public IDeviceDiscoveryService DeviceDiscoveryService { get; set; }

        [MvxInject]
        public ClipboardService ClipboardService { get; set; }

        #endregion

        #region Lifecycle

        public virtual void Start()
        {
        }

        public virtual void ViewAppeared()
        {
        }

        public void Dispose()
        {
            // A second Dispose returns here, so overrides of OnDisposeManaged run only once.
            if (_disposed)
                return;

            _disposed = true;
            OnDisposeManaged();
        }

        protected virtual void OnDisposeManaged()
        {
        }

        #endregion

        #region Commands

        /// <summary>
        /// The commands made from this view model's [WCCommand] methods, by name (views bind
        /// Commands[Name]); built on first use.
        /// </summary>
        public IMvxCommandCollection Commands => _commands ??= new MvxAsyncCommandCollectionBuilder().BuildCollectionFor(this);

        #endregion

        #region Errors

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        public virtual bool HasErrors => _errors.Count > 0;

        /// <summary>
        /// All error messages, one a line.
        /// </summary>
        public string ErrorMessage => string.Join(Environment.NewLine, _errors.Values.SelectMany(e => e));

        /// <summary>
        /// When true, adding or removing an error also raises PropertyChanged for HasErrors and
        /// ErrorMessage.
        /// </summary>
        public bool ShouldNotifyErrorPropertyChanges { get; set; }

        public IEnumerable GetErrors(string propertyName)
        {
            // A null or empty name returns every message of every property as one new list.
            if (string.IsNullOrEmpty(propertyName))
                return _errors.Values.SelectMany(e => e).ToList();

            // An unknown property gives a new empty list rather than null.
            return _errors.TryGetValue(propertyName, out var errors) ? errors : new List<string>();
        }

        public void AddError(string error, string propertyName)
        {
            if (!_errors.TryGetValue(propertyName, out var errors))
                _errors[propertyName] = errors = new List<string>();

            // Adding the same message twice for a property keeps one copy and raises no event. For
            // example, AddError("Required", "Name") twice leaves one entry and one ErrorsChanged.
            if (errors.Contains(error))
                return;

            errors.Add(error);
            OnErrorsChanged(propertyName);
        }

        /// <summary>
        /// Clears the property's errors; raises nothing when it had none.
        /// </summary>
        public void RemoveError(string propertyName)
        {
            if (_errors.Remove(propertyName))
                OnErrorsChanged(propertyName);
        }

        public void ClearErrors()
        {
            // The keys are copied first because RemoveError removes entries from the dictionary
            // while the loop runs. Each property raises its own ErrorsChanged.
            foreach (var propertyName in _errors.Keys.ToList())
            {
                RemoveError(propertyName);
            }
        }

        /// <summary>
        /// True for the properties that error changes raise, so a listener can skip them.
        /// </summary>
        public bool IgnoreIfErrorProperty(string propertyName)
        {
            return propertyName == nameof(HasErrors) || propertyName == nameof(ErrorMessage);
        }

        private void OnErrorsChanged(string propertyName)
        {
            // ErrorsChanged is raised before the HasErrors and ErrorMessage notifications, so a
            // binding reading them sees the updated dictionary.
            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
            if (ShouldNotifyErrorPropertyChanges)
            {
                RaisePropertyChanged(nameof(HasErrors));
                RaisePropertyChanged(nameof(ErrorMessage));
            }
        }

        #endregion
    }
}
