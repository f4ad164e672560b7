using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using MvvmCross.IoC;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Devices.Controllers;
using Panther.Core.Devices.Events;
using Panther.Core.Devices.MessageHandlers;
using Panther.Core.Devices.Metadata;
using Panther.Core.Devices.Metadata.Access;
using Panther.Core.Devices.Scoping;
using Panther.Core.Messaging;
using Panther.Core.Messaging.Messages;
using Panther.Core.Model;
using Panther.Core.MVVM;
using Panther.Core.Networking;
using Panther.Core.Providers;

namespace Panther.Core.Devices
{
    /// <summary>
    /// The connected unit: its connection and message processor, the controllers that read and
    /// write each part of the configuration, its events, and the changes on their way to it.
    /// As the ISerializeManager of device reads and writes it passes only the properties the
    /// metadata gives device access to.
    /// </summary>
    public class DeviceController : ObservableObject, ISerializeManager
    {
        const string LogTag = "dc";

        private DeviceConfiguration _configuration;
        private IConnection _connection;
        private ChangeExecutionMode _changeExecutionMode = ChangeExecutionMode.Immediate;
        private SynchronizationMode _synchronizationMode = SynchronizationMode.SyncAll;
        private SyncStatus _syncStatusWithDevice = SyncStatus.Unsynced;
        private string _loggedInUser = string.Empty;

        private readonly object _changesLock = new();
        private readonly List<ChangeInfo> _changes = new();
        private readonly Dictionary<string, object> _changeList = new();
        private SemaphoreSlim _changesAvailable = new(0);
        private CancellationTokenSource _changesProcessorCts;

        public DeviceController()
        {
            MessageProcessor = ObjectCreator.Create<MessageProcessor>();
            Connection = new ClosedConnection();
            MessageProcessor.RegisterMessageHandler(new RestartMessageHandler(_ =>
            {
                RestartDetected?.Invoke(this, EventArgs.Empty);
                return true;
            }));
            MessageProcessor.RegisterMessageHandler(new AutomaticLogoutMessageHandler(_ =>
            {
                AutomaticLogoutDetected?.Invoke(this, EventArgs.Empty);
                return true;
            }));

            EventManager = new EventManager(this);
            EventManager.Register(ObjectCreator.Create<InputEvents>());
            EventManager.Register(ObjectCreator.Create<OutputEvents>());
            EventManager.Register(ObjectCreator.Create<WindowEvents>());
            EventManager.Register(ObjectCreator.Create<SystemEvents>());

            Controllers = new ControllerManager();
            Controllers.Create(this);
            RegisterBaseControllers();
        }

        /// <summary>
        /// The controllers every product has; the product variants add their own.
        /// </summary>
        private void RegisterBaseControllers()
        {
            Controllers.Register<IAuthenticationController>(ObjectCreator.Create<AuthenticationController>());
            Controllers.Register<IIdentifyProductController>(ObjectCreator.Create<IdentifyProductController>());
            Controllers.Register<ISystemController>(ObjectCreator.Create<SystemController>());
            Controllers.Register<IEthernetController>(ObjectCreator.Create<EthernetController>());
            Controllers.Register<IConsoleController>(ObjectCreator.Create<ConsoleController>());
            Controllers.Register<IEventsController>(ObjectCreator.Create<EventsController>());
            Controllers.Register<ITimeController>(ObjectCreator.Create<TimeController>());
            Controllers.Register<ISecurityController>(ObjectCreator.Create<SecurityController>());
            Controllers.Register<IUserCertificateController>(ObjectCreator.Create<UserCertificateController>());
            Controllers.Register<INetworkClientsController>(ObjectCreator.Create<NetworkClientsController>());
            Controllers.Register<ISystemServicesController>(ObjectCreator.Create<SystemServicesController>());
            Controllers.Register<IResourcesController>(ObjectCreator.Create<ResourcesController>());
            Controllers.Register<IPlaylistController>(ObjectCreator.Create<PlaylistController>());
            Controllers.Register<IEdidController>(ObjectCreator.Create<EdidController>());
            Controllers.Register<ITPGController>(ObjectCreator.Create<TPGController>());
            Controllers.Register<ISlotController>(ObjectCreator.Create<SlotController>());
            Controllers.Register<IInputMapsController>(ObjectCreator.Create<InputMapsController>());
            Controllers.Register<IOutputMapsController>(ObjectCreator.Create<OutputMapsController>());
            Controllers.Register<ILabelsController>(ObjectCreator.Create<LabelsController>());
            Controllers.Register<IWindowController>(ObjectCreator.Create<WindowController>());
            Controllers.Register<ICanvasController>(ObjectCreator.Create<CanvasController>());
            Controllers.Register<ILayoutController>(ObjectCreator.Create<LayoutController>());
            Controllers.Register<IIPStreamsController>(ObjectCreator.Create<IPStreamsController>());
            Controllers.Register<IPlayQueueController>(ObjectCreator.Create<PlayQueueController>());
            Controllers.Register<IMediaStorageController>(ObjectCreator.Create<MediaStorageController>());
            Controllers.Register<ISyncGroupController>(ObjectCreator.Create<SyncGroupController>());
            Controllers.Register<IMedia4KInputCardController>(ObjectCreator.Create<Media4KInputCardController>());
        }

        #region Properties

        [MvxInject]
        public IMvxMessenger Messenger { get; set; }

        public DeviceConfiguration Configuration
        {
            get => _configuration;
            set
            {
                _configuration = value;
                RaisePropertyChanged(nameof(Configuration));
            }
        }

        public ControllerManager Controllers { get; private set; }

        public MessageProcessor MessageProcessor { get; private set; }

        public EventManager EventManager { get; private set; }

        /// <summary>
        /// Decides which properties are read from and written to the unit; set by the product.
        /// </summary>
        public MetaDataManager MetaDataManager { get; set; }

        public IConnection Connection
        {
            get => _connection;
            set
            {
                _connection = value;
                MessageProcessor.Connection = value;
                RaisePropertyChanged(nameof(Connection));
            }
        }

        public string LoggedInUser
        {
            get => _loggedInUser;
            set
            {
                _loggedInUser = value;
                RaisePropertyChanged(nameof(LoggedInUser));
            }
        }

        public bool RememberSession { get; set; }

        /// <summary>
        /// Set by the product; CheckCompatibilityAsync refuses older units and these backplanes.
        /// </summary>
        public Version MinimumSupportedAPIVersion { get; set; }
        public int[] UnsupportedBPVersions { get; set; }

        public ChangeExecutionMode ChangeExecutionMode
        {
            get => _changeExecutionMode;
            set
            {
                var oldMode = _changeExecutionMode;
                _changeExecutionMode = value;
                RaisePropertyChanged(nameof(ChangeExecutionMode));
                if (oldMode != value)
                {
                    Messenger?.Publish(new ChangeExecutionModeChangedMessage(this, oldMode, value));
                }
            }
        }

        public SynchronizationMode SynchronizationMode
        {
            get => _synchronizationMode;
            set
            {
                _synchronizationMode = value;
                RaisePropertyChanged(nameof(SynchronizationMode));
            }
        }

        public SyncStatus SyncStatusWithDevice
        {
            get => _syncStatusWithDevice;
            set
            {
                _syncStatusWithDevice = value;
                RaisePropertyChanged(nameof(SyncStatusWithDevice));
            }
        }

        public IProgress<string> Progress { get; set; }

        /// <summary>
        /// True when the connection takes snapshot uploads (see ISystemController.SnapshotCheckVersionSupported).
        /// </summary>
        public bool SupportsSnapshotUpload { get; set; }

        /// <summary>
        /// While set, storyboard commands are gathered in SnapshotUploadMap and sent in one transfer.
        /// </summary>
        public bool UseSnapshotUpload { get; set; }

        public Dictionary<string, SnapshotUploadItem> SnapshotUploadMap { get; } = new();

        #endregion

        #region Events

        public event EventHandler RestartDetected;
        public event EventHandler AutomaticLogoutDetected;

        #endregion

        #region Connecting

        /// <summary>
        /// Opens the connection and starts reading. A connection that does not throw but is not
        /// open afterwards (SignalR reports failures that way) counts as refused.
        /// </summary>
        public async Task ConnectAsync()
        {
            await Connection.ConnectAsync();
            if (Connection.State != ConnectionState.Open)
            {
                throw new ConnectionException(ConnectionError.ConnectionRefused);
            }

            await MessageProcessor.StartAsync();
        }

        public async Task DisconnectAsync()
        {
            StopSendChangesProcessor();
            await MessageProcessor.StopAsync();
            if (Connection is { State: not ConnectionState.Closed })
            {
                await Connection.DisconnectAsync();
            }

            LoggedInUser = string.Empty;
        }

        public Task LoginAsync(string username, string password)
        {
            return Controllers.Get<IAuthenticationController>().LoginAsync(username, password);
        }

        public Task LogoutAsync()
        {
            return Controllers.Get<IAuthenticationController>().LogoutAsync();
        }

        /// <summary>
        /// Refuses a unit whose API is older than MinimumSupportedAPIVersion or whose backplane
        /// version is unsupported.
        /// </summary>
        public async Task CheckCompatibilityAsync()
        {
            var system = Controllers.Get<ISystemController>();

            var apiVersion = await system.GetAPIVersion();
            if (MinimumSupportedAPIVersion != null && apiVersion < MinimumSupportedAPIVersion)
            {
                throw new NotSupportedException($"The device's API version {apiVersion} is older than {MinimumSupportedAPIVersion}, the oldest this application supports. Please update the device's firmware.");
            }

            var backplaneVersion = await system.GetBackplaneVersion();
            if (UnsupportedBPVersions?.Contains(backplaneVersion) == true)
            {
                throw new NotSupportedException($"The device's backplane version {backplaneVersion} is not supported.");
            }
        }

        /// <summary>
        /// Runs once the product has registered its controllers and events: asks the unit for the
        /// events of every registered category.
        /// </summary>
        public Task SetupForProduct()
        {
            return EventManager.SubscribeAllAsync();
        }

        #endregion

        #region Pull and push

        /// <summary>
        /// Reads the configuration from the unit: every pullable controller in PullOrder, phase by
        /// phase. Events that arrive meanwhile are handled afterwards, and nothing read is sent
        /// back as a change.
        /// </summary>
        public async Task PullAsync(IProgress<string> progress, CancellationToken ct)
        {
            Progress = progress;
            SyncStatusWithDevice = SyncStatus.Syncing;
            try
            {
                using (new PauseEventManager(this))
                using (new SuspendImmediateMode(this))
                {
                    await PullControllersAsync(Controllers.OfType<IPullable>(), true, ct);
                    // The configuration read is whole: its fixers run and its listeners hear it loaded.
                    Configuration.LoadingComplete();
                }
            }
            finally
            {
                Progress = null;
            }

            SyncStatusWithDevice = SyncStatus.Synced;
            SynchronizationMode = SynchronizationMode.ChangesOnly;
            ResetChangeList();
        }

        /// <summary>
        /// Reads only the unit's settings (the IPullableSettings controllers).
        /// </summary>
        public async Task PullConfigurationSettingsAsync(bool acceptChanges = false)
        {
            using (new SuspendImmediateMode(this))
            {
                await PullControllersAsync(Controllers.OfType<IPullable>().Where(c => c is IPullableSettings), acceptChanges, CancellationToken.None);
            }
        }

        private async Task PullControllersAsync(IEnumerable<IPullable> controllers, bool acceptChanges, CancellationToken ct)
        {
            var pullables = controllers.OrderBy(c => c.PullOrder).ToList();

            foreach (var pullable in pullables)
            {
                ct.ThrowIfCancellationRequested();
                await pullable.BeforePullAsync();
            }

            for (var i = 0; i < pullables.Count; i++)
            {
                ct.ThrowIfCancellationRequested();
                Progress?.Report($" {ControllerName(pullables[i])} ({i + 1}/{pullables.Count})");
                await pullables[i].PullAsync();
            }

            foreach (var pullable in pullables)
            {
                ct.ThrowIfCancellationRequested();
                await pullable.AfterPullAsync();
            }

            if (acceptChanges)
            {
                foreach (var pullable in pullables)
                {
                    await pullable.AfterPullAcceptAsync();
                }
            }
        }

        /// <summary>
        /// Sends the configuration to the unit: every IPushableConfiguration controller in
        /// PushOrder. In ChangesOnly mode only changed properties go.
        /// </summary>
        public async Task PushAsync(CancellationToken ct)
        {
            SyncStatusWithDevice = SyncStatus.Syncing;
            await PushControllersAsync(Controllers.OfType<IPushable>().Where(c => c is IPushableConfiguration), ct);

            SyncStatusWithDevice = SyncStatus.Synced;
            SynchronizationMode = SynchronizationMode.ChangesOnly;
            ResetChangeList();
        }

        /// <summary>
        /// Sends the settings (the IPullableSettings controllers) except the network and
        /// certificate settings, which have their own pushes.
        /// </summary>
        public Task PushSettingsAsync()
        {
            return PushControllersAsync(Controllers.OfType<IPushable>().Where(c => c is IPullableSettings && c is not IEthernetController && c is not IUserCertificateController), CancellationToken.None);
        }

        public Task PushEthernetSettingsAsync()
        {
            return PushControllersAsync(Controllers.OfType<IEthernetController>(), CancellationToken.None);
        }

        public Task PushCertificateSettingsAsync()
        {
            return PushControllersAsync(Controllers.OfType<IUserCertificateController>(), CancellationToken.None);
        }

        private static async Task PushControllersAsync(IEnumerable<IPushable> controllers, CancellationToken ct)
        {
            var pushables = controllers.OrderBy(c => c.PushOrder).ToList();

            foreach (var pushable in pushables)
            {
                ct.ThrowIfCancellationRequested();
                await pushable.BeforePushAsync();
            }

            foreach (var pushable in pushables)
            {
                ct.ThrowIfCancellationRequested();
                await pushable.PushAsync();
            }

            foreach (var pushable in pushables)
            {
                ct.ThrowIfCancellationRequested();
                await pushable.AfterPushAsync();
            }

            foreach (var pushable in pushables)
            {
                await pushable.AfterPushAccept();
            }
        }

        private static string ControllerName(object controller)
        {
            var name = controller.GetType().Name;
            return name.EndsWith("Controller") ? name[..^"Controller".Length] : name;
        }

        public Task PushAvipCardNetworkSettingsAsync(Media4KInputCard card)
        {
            return Controllers.Get<IMedia4KInputCardController>().PutNetworkSettingsAsync(card.AvipEthernetSettings);
        }

        public Task PushAvipCardSettingsAsync(Media4KInputCard card)
        {
            return Controllers.Get<IMedia4KInputCardController>().PutModuleOperatingModeAsync(card);
        }

        public Task PullAvipCardSettingsAsync(Media4KInputCard card)
        {
            return Controllers.Get<IMedia4KInputCardController>().GetSettingsAsync(card);
        }

        public Task PullAvipCardInternalStorageSettingsAsync(Media4KInputCard card)
        {
            return Controllers.Get<IMedia4KInputCardController>().GetInternalStorageSettingsAsync(card);
        }

        #endregion

        #region Writing objects and properties

        /// <summary>
        /// Writes the item's device-writable properties, one "FullName.Property = value" line
        /// each (only the changed ones in ChangesOnly mode, unless force). With echo the values
        /// the unit answers with are taken back into the item; autoAccept accepts its changes.
        /// </summary>
        public async Task PutObject(DeviceModel item, bool autoAccept = false, bool blocking = true, bool force = false, bool echo = true)
        {
            var element = new XElement("Item");
            using (force ? new ForceFullSyncRequired(this) : null)
            {
                item.Serialise(element, this);
            }

            foreach (var attribute in element.Attributes())
            {
                var message = await MessageProcessor.SendAsync(new WriteMessage { CommandText = $"{item.FullName}.{attribute.Name} = {attribute.Value}" }, blocking);
                if (echo && blocking && !message.HasErrors)
                {
                    using (new SuspendImmediateMode(this))
                    {
                        foreach (var line in message.Response)
                        {
                            if (line.TryExtractPropertyValue(out var property, out var value, true))
                            {
                                SetEchoedValue(item, property, value);
                            }
                        }
                    }
                }
            }

            if (autoAccept)
            {
                item.AcceptChanges();
            }
        }

        private static void SetEchoedValue(DeviceModel item, string property, string value)
        {
            try
            {
                item.SetPropertyFromString(property, value);
            }
            catch (Exception ex)
            {
                MvvmCross.MvxOldLog.TaggedError(LogTag, $"{item.FullName}.{property} = {value}: {ex.Message}");
            }
        }

        /// <summary>
        /// Writes one serialised attribute of an item and takes the unit's answer back into it.
        /// </summary>
        public async Task<IMessage> PutAndUpdateProperty(DeviceModel item, XAttribute attribute, string itemName)
        {
            var message = await MessageProcessor.SendAsync(new WriteMessage { CommandText = $"{itemName}.{attribute.Name} = {attribute.Value}" }, true);
            if (!message.HasErrors && message.TryGetValue(attribute.Name.LocalName, out var value))
            {
                attribute.Value = value;
            }

            return message;
        }

        /// <summary>
        /// Reads one property from the unit ("path.property") into the object, without sending
        /// it back.
        /// </summary>
        public async Task UpdatePropertyAsync(DeviceModel obj, string path, string property)
        {
            var message = await MessageProcessor.SendAsync(new ReadMessage { CommandText = $"{path}.{property}" }, true);
            if (!message.HasErrors && message.TryGetValue(property, out var value))
            {
                using (new SuspendImmediateMode(this))
                {
                    obj.SetPropertyFromString(property, value, true);
                }
            }
        }

        /// <summary>
        /// Reads again the properties the unit reports but does not take (device read, no device
        /// write).
        /// </summary>
        public async Task ReadUpdatableReadOnlyProperties(DeviceModel item)
        {
            var properties = MetaDataManager?[item]?.Properties.Values
                .Where(p => p.PropertyInfo != null
                            && p.Access.OfType<DeviceProperty>().Any(a => a.Direction == SerializeDirection.Deserialize)
                            && !p.Access.OfType<DeviceProperty>().Any(a => a.Direction == SerializeDirection.Serialise))
                .Select(p => p.PropertyInfo.Name)
                .ToList() ?? [];

            foreach (var property in properties)
            {
                await UpdatePropertyAsync(item, item.FullName, property);
            }
        }

        #endregion

        #region Change tracking

        /// <summary>
        /// Changes not yet sent, gathered while not in immediate mode (ChangesOnly).
        /// </summary>
        public Dictionary<string, object> ChangeList => _changeList;

        public int ChangeListCount => _changeList.Count;

        public bool NeedsSending => _changeList.Count > 0;

        /// <summary>
        /// Immediate-mode changes waiting for the send-changes processor.
        /// </summary>
        public IEnumerable<ChangeInfo> Changes
        {
            get
            {
                lock (_changesLock)
                {
                    return _changes.ToList();
                }
            }
        }

        public void ResetChangeList()
        {
            _changeList.Clear();
            RaisePropertyChanged(nameof(ChangeListCount));
            RaisePropertyChanged(nameof(NeedsSending));
        }

        public Task TrackIfChangesNeedSendingAsync(DeviceModel item, string propertyName, bool hasChanged, object newValue = null)
        {
            var key = item.FullName + "." + propertyName;
            if (hasChanged)
            {
                _changeList[key] = newValue;
            }
            else
            {
                _changeList.Remove(key);
            }

            RaisePropertyChanged(nameof(ChangeListCount));
            RaisePropertyChanged(nameof(NeedsSending));
            return Task.CompletedTask;
        }

        /// <summary>
        /// A change is followed only when it is the user's (not one taken from the unit while
        /// immediate mode is paused) and the property is one the unit takes.
        /// </summary>
        public bool ShouldTrackProperty(DeviceModel item, ref string propertyName, object newValue)
        {
            if (ChangeExecutionMode == ChangeExecutionMode.ImmediatePaused || SyncStatusWithDevice == SyncStatus.Syncing)
            {
                return false;
            }

            var name = propertyName;
            return ShouldSerializeProperty(SerializeDirection.Serialise, ref name, item, newValue);
        }

        /// <summary>
        /// In immediate mode (or with alwaysSend) the change goes to the send-changes processor; a
        /// later change of the same property before it is sent replaces it.
        /// </summary>
        public Task PushPropertyAsync(DeviceModel item, string propertyName, object newValue, bool alwaysSend = false)
        {
            if (ChangeExecutionMode != ChangeExecutionMode.Immediate && !alwaysSend)
            {
                return Task.CompletedTask;
            }

            var change = new ChangeInfo(item, propertyName, item.GetPropertyAsString(propertyName, newValue), newValue);
            lock (_changesLock)
            {
                if (_changes.FirstOrDefault(c => c.Key == change.Key) is { } queued)
                {
                    queued.Update(change);
                    return Task.CompletedTask;
                }

                _changes.Add(change);
            }

            _changesAvailable.Release();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Sends the queued immediate-mode changes, in order, until stopped. A second start while
        /// it runs does nothing. Stopping ends it quietly.
        /// </summary>
        public async Task StartSendChangesProcessorAsync()
        {
            CancellationToken ct;
            lock (_changesLock)
            {
                if (_changesProcessorCts != null)
                {
                    return;
                }

                _changesProcessorCts = new CancellationTokenSource();
                ct = _changesProcessorCts.Token;
            }

            var available = _changesAvailable;
            while (true)
            {
                try
                {
                    await available.WaitAsync(ct);
                }
                catch (OperationCanceledException)
                {
                    return;
                }

                ChangeInfo change;
                lock (_changesLock)
                {
                    // Taken off the queue before sending, so a change made meanwhile queues anew.
                    change = _changes.FirstOrDefault();
                    if (change == null)
                    {
                        continue;
                    }

                    _changes.RemoveAt(0);
                }

                var message = await MessageProcessor.SendAsync(new WriteMessage { CommandText = $"{change.Key} = {change.Value}" }, true);
                if (!message.HasErrors)
                {
                    change.AcceptChange();
                }
            }
        }

        public void StopSendChangesProcessor()
        {
            lock (_changesLock)
            {
                _changesProcessorCts?.Cancel();
                _changesProcessorCts = null;
                _changes.Clear();
                _changesAvailable = new SemaphoreSlim(0);
            }
        }

        #endregion

        #region ISerializeManager

        /// <summary>
        /// The properties of obj with a device rule for the direction, in serialisation order.
        /// </summary>
        public IEnumerable<PropertyInfo> GetPropertyList(object obj, SerializeDirection direction)
        {
            return MetaDataManager?.GetPropertyList<DeviceProperty>(obj, direction) ?? [];
        }

        /// <summary>
        /// A property the unit takes is written under its Remap name when it has one.
        /// </summary>
        public bool ShouldSerializeProperty(SerializeDirection direction, ref string propertyName, object obj, object pValue)
        {
            if (MetaDataManager?.ShouldSerializeProperty<DeviceProperty>(direction, propertyName, obj, pValue) != true)
            {
                return false;
            }

            if (direction == SerializeDirection.Serialise && obj.GetType().GetProperty(propertyName)?.GetCustomAttribute<RemapAttribute>() is { } remap)
            {
                propertyName = remap.Name;
            }

            return true;
        }

        #endregion

        #region Replies

        /// <summary>
        /// Turns a reply's "path = value" lines into an element whose attributes are the last
        /// parts of the paths, as DeviceModel.Deserialise reads them. "&lt;...&gt;" marks a part
        /// that needs its own read and is left out.
        /// </summary>
        public XElement MakeXElement(string name, IMessage message)
        {
            var element = new XElement(name);
            foreach (var line in message.Response)
            {
                if (line.TryExtractMenuValue(out var path, out var value) && value != DeviceModel.MoreData)
                {
                    element.SetAttributeValue(XmlConvert.EncodeLocalName(path.LastPathPart()), value);
                }
            }

            return element;
        }

        /// <summary>
        /// "Window3 = &lt;...&gt;" with prefix "Window" gives 3.
        /// </summary>
        public bool TryGetItemNumber(string line, string prefix, out int number)
        {
            number = 0;
            return TryGetRegionNumber(line, prefix, out var text) && int.TryParse(text, out number);
        }

        /// <summary>
        /// Like TryGetItemNumber for names whose number part is not only digits ("RegionA1").
        /// </summary>
        public bool TryGetRegionNumber(string line, string prefix, out string number)
        {
            number = null;
            if (!line.TryExtractMenuValue(out var path, out _))
            {
                return false;
            }

            var name = path.LastPathPart();
            if (name.Length <= prefix.Length || !name.StartsWith(prefix, StringComparison.Ordinal))
            {
                return false;
            }

            number = name[prefix.Length..];
            return true;
        }

        /// <summary>
        /// Handles an event as if the unit had sent it ("CATEGORY EVENT_NAME data"), e.g. typed as
        /// "*…" in the console.
        /// </summary>
        public Task PokeEvent(string eventText)
        {
            EventManager.ProcessEvent(eventText);
            return Task.CompletedTask;
        }

        #endregion
    }

    /// <summary>
    /// A command gathered for a snapshot upload and the item it writes.
    /// </summary>
    public record SnapshotUploadItem(DeviceModel Item, string CommandText);
}
