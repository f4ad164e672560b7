using System.Collections;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json.Serialization;
using System.Xml.Linq;
using System.Xml.Serialization;
using MvvmCross.IoC;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Devices;
using Panther.Core.Devices.Events;
using Panther.Core.Model;

namespace Panther.Core.MVVM
{
    /// <summary>
    /// Base of the models: each property's value lives in a backing store item that keeps its
    /// default, original (accepted), base and animation states. A set that changes the value raises
    /// PropertyChanged, records the change with the configuration's undo manager and publishes a
    /// PropertyChangedMessage; RaiseEvents false silences all three.
    /// </summary>
    public class MvxModel : ObservableObject, IClosable, INotifyDataErrorInfo, IDisposable
    {
        /// <summary>
        /// Lets models write SetValue(value, name, DefaultValue) for the default state.
        /// </summary>
        protected const Operation DefaultValue = Operation.DefaultValue;

        private static readonly ConcurrentDictionary<(Type, string), PropertyInfo> _propertyInfos = new ConcurrentDictionary<(Type, string), PropertyInfo>();

        private readonly BackingStoreItemCollection _store = new BackingStoreItemCollection();
        private Dictionary<string, List<string>> _errors;
        private DeviceConfiguration _configuration;
        private MvxSubscriptionToken _closingToken;
        private MvxSubscriptionToken _closedToken;

        [MvxInject]
        [XmlIgnore]
        [JsonIgnore]
        public IMvxMessenger Messenger { get; set; }

        /// <summary>
        /// The configuration the model belongs to; the model closes when it does.
        /// </summary>
        [XmlIgnore]
        [JsonIgnore]
        public DeviceConfiguration Configuration
        {
            get => _configuration;
            set
            {
                if (ReferenceEquals(_configuration, value))
                    return;

                Messenger?.UnsubscribeGuarded(ref _closingToken);
                Messenger?.UnsubscribeGuarded(ref _closedToken);
                _configuration = value;
                if (value != null)
                {
                    _closingToken = Messenger?.Subscribe<ConfigurationClosingMessage>(DoConfigurationClosing);
                    _closedToken = Messenger?.Subscribe<ConfigurationClosedMessage>(DoConfigurationClosed);
                }
            }
        }

        /// <summary>
        /// False while values are loaded or defaults seeded: no PropertyChanged, undo entry or
        /// change message is raised.
        /// </summary>
        [XmlIgnore]
        public bool RaiseEvents { get; set; } = true;

        [XmlIgnore]
        public bool IsClosing { get; protected set; }

        [XmlIgnore]
        public bool IsClosed { get; protected set; }

        /// <summary>
        /// The state that plain gets and sets address: the configuration's current operation (base
        /// values while editing, animation values while a storyboard is previewed).
        /// </summary>
        private Operation CurrentOperation => Configuration?.Operation ?? Operation.BaseValue;

        #region Values

        public object GetValue([CallerMemberName] string propertyName = null, Operation? operation = null)
        {
            return GetItem(propertyName).GetValue(operation ?? CurrentOperation);
        }

        public T GetValue<T>([CallerMemberName] string propertyName = null, Operation? operation = null)
        {
            return GetValue(propertyName, operation) is T value ? value : default;
        }

        /// <summary>
        /// Stores the value in the given state (the current one by default). Returns false, and
        /// raises nothing, when the state already holds an equal value. trackUndo records the change
        /// for undo; autoPropagate lets the published change go to the device live; force stores
        /// and notifies even an equal value.
        /// </summary>
        public bool SetValue<T>(T value, [CallerMemberName] string propertyName = null, Operation? operation = null,
            bool trackUndo = true, bool autoPropagate = true, bool force = false)
        {
            var item = GetItem(propertyName);
            var op = operation ?? CurrentOperation;
            var oldValue = item.GetValue(op);
            if (!force && Equals(oldValue, value))
                return false;

            item.SetValue(value, op);

            if (!RaiseEvents)
                return true;

            if (trackUndo && item.PropertyInfo != null)
                Configuration?.Undo?.RegisterPropertyChanged(this, item.PropertyInfo, oldValue, value);

            RaisePropertyChanged(propertyName);
            Broadcast(oldValue is T old ? old : default, value, propertyName, Configuration?.Undo?.Revision ?? 0, autoPropagate);
            return true;
        }

        public bool SetValueNoTrackUndo<T>(T value, [CallerMemberName] string propertyName = null)
        {
            return SetValue(value, propertyName, trackUndo: false);
        }

        /// <summary>
        /// For values kept in a field rather than the store: sets the field and raises
        /// PropertyChanged when the value differs.
        /// </summary>
        public bool Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;

            field = value;
            RaisePropertyChanged(propertyName);
            return true;
        }

        protected virtual void Broadcast<T>(T oldValue, T newValue, string propertyName, int revision, bool allowLiveChanges = true)
        {
            Messenger?.Publish(new PropertyChangedMessage(this, propertyName, Configuration?.IsAnimating ?? false, revision, allowLiveChanges)
            {
                OldValue = oldValue,
                NewValue = newValue
            });
        }

        public override void RaisePropertyChanged(PropertyChangedEventArgs changedArgs)
        {
            if (RaiseEvents)
                base.RaisePropertyChanged(changedArgs);
        }

        /// <summary>
        /// Puts every stored value back to its default, except properties marked
        /// [DoNotResetProperty].
        /// </summary>
        public void RevertToDefaults()
        {
            foreach (var (name, item) in Items())
            {
                if (item.PropertyInfo?.GetCustomAttribute<DoNotResetPropertyAttribute>(true) != null)
                    continue;

                RevertToDefaults(name, true);
            }
        }

        /// <summary>
        /// Puts the property back to its default. With fixupForSourceLinked the change is notified
        /// and published, so its listeners (such as the source-link rules) fix up after it;
        /// without, it is silent.
        /// </summary>
        public void RevertToDefaults(string propertyName, bool fixupForSourceLinked)
        {
            var raise = RaiseEvents;
            RaiseEvents = raise && fixupForSourceLinked;
            SetValue(GetItem(propertyName).DefaultValue, propertyName);
            RaiseEvents = raise;
        }

        /// <summary>
        /// Drops the pending edits: every property goes back to its accepted value.
        /// </summary>
        public void RevertToOriginals(bool raiseEvents)
        {
            foreach (var (name, _) in Items())
            {
                RevertToOriginals(name, raiseEvents);
            }
        }

        /// <summary>
        /// Puts the property back to its accepted value, not as an undo step; raiseEvents says
        /// whether the change is notified and published.
        /// </summary>
        public void RevertToOriginals(string propertyName, bool raiseEvents)
        {
            var raise = RaiseEvents;
            RaiseEvents = raise && raiseEvents;
            SetValue(GetItem(propertyName).OriginalValue, propertyName, Operation.BaseValue, trackUndo: false);
            RaiseEvents = raise;
        }

        #endregion

        #region Change tracking

        /// <summary>
        /// True when the property's value differs from its accepted one.
        /// </summary>
        public bool HasChanged(string propertyName)
        {
            lock (_store)
            {
                return _store.TryGetValue(propertyName, out var item) && item.HasChanged;
            }
        }

        public virtual bool HasChanges()
        {
            return Items().Any(i => i.Value.HasChanged);
        }

        /// <summary>
        /// Like HasChanges, leaving out properties that carry the attribute.
        /// </summary>
        public bool HasChangesIgnorePropertyWithAttribute<TAttribute>() where TAttribute : Attribute
        {
            return Items().Any(i => i.Value.HasChanged && i.Value.PropertyInfo?.GetCustomAttribute<TAttribute>(true) == null);
        }

        /// <summary>
        /// Makes the current value of the property its accepted one.
        /// </summary>
        public void AcceptChange(string propertyName)
        {
            AcceptChange(propertyName, GetItem(propertyName).BaseValue);
        }

        /// <summary>
        /// Makes the given value (e.g. the one sent to the device) the property's accepted one and
        /// tells the listeners that it no longer needs sending.
        /// </summary>
        public void AcceptChange(string propertyName, object value)
        {
            var item = GetItem(propertyName);
            item.OriginalValue = value;
            item.ForcedHasChanges = false;
            if (RaiseEvents)
                Messenger?.Publish(new PropertyAcceptedChangeMessage(this, propertyName));
        }

        public virtual void AcceptChanges()
        {
            foreach (var (_, item) in Items())
            {
                item.OriginalValue = item.BaseValue;
                item.ForcedHasChanges = false;
            }
        }

        /// <summary>
        /// Makes every stored property count as changed until accepted, so all of it is sent.
        /// </summary>
        public void ForceHasChanges()
        {
            foreach (var (_, item) in Items())
            {
                item.ForcedHasChanges = true;
            }
        }

        /// <summary>
        /// The base serializes nothing itself; models that load their content on demand override it.
        /// </summary>
        public virtual XElement LazyLoad(ISerializeManager manager)
        {
            return null;
        }

        #endregion

        #region Errors

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        [XmlIgnore]
        public bool HasErrors => _errors?.Count > 0;

        /// <summary>
        /// All error messages, one a line.
        /// </summary>
        [XmlIgnore]
        public string CurrentErrors => _errors == null ? string.Empty : string.Join(Environment.NewLine, _errors.Values.SelectMany(e => e));

        public IEnumerable GetErrors(string propertyName)
        {
            if (string.IsNullOrEmpty(propertyName))
                return _errors?.Values.SelectMany(e => e).ToList() ?? new List<string>();

            return _errors != null && _errors.TryGetValue(propertyName, out var errors) ? errors : new List<string>();
        }

        public void AddError(string error, string propertyName)
        {
            _errors ??= new Dictionary<string, List<string>>();
            if (!_errors.TryGetValue(propertyName, out var errors))
                _errors[propertyName] = errors = new List<string>();

            if (errors.Contains(error))
                return;

            errors.Add(error);
            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Clears the property's errors; raises nothing when it had none, so getters may call it.
        /// </summary>
        public void RemoveError(string propertyName)
        {
            if (_errors == null || !_errors.Remove(propertyName))
                return;

            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
        }

        #endregion

        #region Closing

        private void DoConfigurationClosing(ConfigurationClosingMessage obj)
        {
            if (obj.Configuration != Configuration) return;

            Closing();
        }

        private void DoConfigurationClosed(ConfigurationClosedMessage obj)
        {
            if (obj.Configuration != Configuration) return;

            Closed();
        }

        public void Closing()
        {
            IsClosing = true;
            OnClosing();
        }

        public void Closed()
        {
            IsClosed = true;
            OnClosed();
        }

        protected virtual void OnClosing()
        {
        }

        /// <summary>
        /// Drops the subscriptions to the configuration's closing messages.
        /// </summary>
        protected virtual void OnClosed()
        {
            Messenger?.UnsubscribeGuarded(ref _closingToken);
            Messenger?.UnsubscribeGuarded(ref _closedToken);
        }

        public void Dispose()
        {
            OnDispose();
        }

        public virtual void OnDispose()
        {
            Messenger?.UnsubscribeGuarded(ref _closingToken);
            Messenger?.UnsubscribeGuarded(ref _closedToken);
        }

        #endregion

        #region Store

        /// <summary>
        /// The property's store item, made on first use with the property type's default in every
        /// state.
        /// </summary>
        private BackingStoreItem GetItem(string propertyName)
        {
            lock (_store)
            {
                if (!_store.TryGetValue(propertyName, out var item))
                {
                    var pi = FindProperty(GetType(), propertyName);
                    var initial = pi != null && pi.PropertyType.IsValueType ? Activator.CreateInstance(pi.PropertyType) : null;
                    item = new BackingStoreItem { PropertyInfo = pi };
                    item.SetValue(initial, Operation.DefaultValue);
                    _store[propertyName] = item;
                }

                return item;
            }
        }

        private List<KeyValuePair<string, BackingStoreItem>> Items()
        {
            lock (_store)
            {
                return _store.ToList();
            }
        }

        /// <summary>
        /// The most derived property of that name, so a property hidden with 'new' is not ambiguous.
        /// </summary>
        private static PropertyInfo FindProperty(Type type, string propertyName)
        {
            return _propertyInfos.GetOrAdd((type, propertyName), key =>
            {
                for (var t = key.Item1; t != null; t = t.BaseType)
                {
                    var pi = t.GetProperty(key.Item2, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                    if (pi != null)
                        return pi;
                }

                return null;
            });
        }

        #endregion
    }
}
