/*
 * Keeps one channel's playback queue view in step with the device and runs play, skip, edit, save
 * and drop operations on it. Create must run before Start, because it sets the channel and
 * operating context and builds the PlayerContext. Most Can* flags and the playing text come from
 * that PlayerContext. Start binds the channel's queue, messenger subscriptions and player state,
 * and Reset undoes that binding on restart and on disposal. Adds and moves are sent to the device
 * first, and the local list is then rebuilt from the device by UpdateActiveQueueItems. Device item
 * indices are 1-based, while list positions and ActiveQueueCurrentIndex are 0-based.
 */
using Panther.Core.Model.DragAndDrop;
using Panther.Core.Devices;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Extensions;
using Panther.Core.Model;
using Panther.Core.Model.Playlists;
using Panther.Core.MVVM;
using Panther.Core.Providers;
using Panther.Core.Resources;
using Panther.Core.Services;
using Panther.Core.ViewModels.Dialogs.Mediabrowser.MediaProviderViewModels;
using Panther.Core.ViewModels.Dialogs.Playlists.ManagePlaylistsOperatingStates;
using Panther.Core.ViewModels.Dialogs.Playlists.PlayerStates;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Panther.Core.ViewModels.Dialogs.Playlists
{
    public class ActiveQueueViewModel : PlaylistBaseViewModel
    {
        /// <summary>
        /// Set once Start finishes, so that a later Start tears down the earlier queue binding and
        /// subscriptions before it makes new ones.
        /// </summary>
        private bool _started;
        /// <summary>
        /// MvvmCross keeps subscriptions alive only while their token is held, so these fields hold
        /// them, and Reset passes each one by ref to unsubscribe.
        /// </summary>
        private MvxSubscriptionToken _propertyChangedMessageToken;
        private MvxSubscriptionToken _encoder100MulticastAddToQueueMessageToken;
        private MvxSubscriptionToken _encoder100UnicastAddToQueueMessageToken;
        private MvxSubscriptionToken _playlistPlayStartedMessageToken;
        private ActiveQueue _activeQueue;
        /// <summary>
        /// True while the label settings dialog is open, so label toggles made there do not cause a
        /// connector take in DoPropertyChangedMessage.
        /// </summary>
        private bool _isEditingLabels;

        /// <summary>
        /// Created in Create and needed by Reset and by every Can* property, so it must exist
        /// before Start or disposal.
        /// </summary>
        public PlayerContext PlayerContext { get; set; }

        public ManagePlaylistsOperatingContext ManagePlaylistsOperatingContext { get; set; }

        public ActiveQueueViewModel()
        {
            // Created up front so that Reset and the edit and remove commands have a collection
            // before any selection is bound.
            SelectedItems = new ObservableCollection<IActiveQueueItem>();
        }

        /// <summary>
        /// OperatingMode reads ManagePlaylistsOperatingContext, so the context is assigned before
        /// the PlayerContext is created with the current operating state.
        /// </summary>
        public void Create(Media4KInputConnector channel, ManagePlaylistsOperatingContext managePlaylistsOperatingContext)
        {
            Channel = channel;
            ManagePlaylistsOperatingContext = managePlaylistsOperatingContext;

            PlayerContext = ObjectCreator.Create<PlayerContext>(this, Channel.FullName, OperatingMode);
            PlayerContext.PropertyChanged += PlayerContext_PropertyChanged;
        }

        /// <summary>
        /// A player state change can alter every Can* flag and PlayingText, so all bindings are
        /// refreshed at once instead of tracking single names.
        /// </summary>
        private void PlayerContext_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseAllPropertiesChanged();
        }

        /// <summary>
        /// May run more than once, and on a repeat call the earlier binding is torn down first. It
        /// is async void, so callers cannot await it, and IsLoading stays true until the device
        /// properties and the player state have been fetched.
        /// </summary>
        public override async void Start()
        {
            if (_started)
            {
                _started = false;

                Reset();
                // Reset detached this handler, and Create attaches it only once, so it has to be
                // attached again here.
                PlayerContext.PropertyChanged += PlayerContext_PropertyChanged;
            }

            // Binds to the channel's own queue object, so the list that is reconciled and cleared
            // later belongs to the channel.
            ActiveQueue = Channel.ActiveQueue;
            // The item count and skip availability depend on the list size, so each list change
            // must raise them again.
            ActiveQueue.Items.CollectionChanged += Items_CollectionChanged;
            DragSupportedItemTypes = ManagePlaylistsOperatingContext.ActiveQueueDragSupportedItemTypes;
            DropUnSupportedItemTypes = ManagePlaylistsOperatingContext.ActiveQueueDropUnSupportedItemTypes;
            Resolutions = ManagePlaylistsOperatingContext.Resolutions;

            _propertyChangedMessageToken = Messenger.SubscribeOnMainThread<PropertyChangedMessage>(DoPropertyChangedMessage);
            _encoder100MulticastAddToQueueMessageToken = Messenger.SubscribeOnMainThread<Encoder100MulticastAddToQueueMessage>(OnEncoder100MulticastAddToQueueMessage);
            _encoder100UnicastAddToQueueMessageToken = Messenger.SubscribeOnMainThread<Encoder100UnicastAddToQueueMessage>(OnEncoder100UnicastAddToQueueMessage);
            // Unlike the three subscriptions above, this one is not marshalled to the main thread.
            _playlistPlayStartedMessageToken = Messenger.Subscribe<PlaylistLoadStartedMessage>(OnPlaylistLoadStarted);

            // This call is not awaited, so the item fetch runs alongside the property update
            // below, and IsLoading can turn false before the items arrive.
            UpdateActiveQueueItems().Forget();

            await DeviceManagerService.DeviceContext.State.ActiveQueueUpdatePropertiesAsync(Channel);
            await SetPlayerContextState();

            IsLoading = false;
            _started = true;

        }

        /// <summary>
        /// Raises the three properties whose values depend on how many items the queue holds.
        /// </summary>
        private void Items_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            RaisePropertyChanged("ActiveQueueItemsCount");
            RaisePropertyChanged("CanExecuteBackwards");
            RaisePropertyChanged("CanExecuteForwards");
        }

        /// <summary>
        /// Detaches from the queue and the messenger before the base disposal runs.
        /// </summary>
        protected override void OnDisposeManaged()
        {
            Reset();

            base.OnDisposeManaged();
        }


        /// <summary>
        /// Used on restart and on disposal. Clearing the items lets the next reconcile rebuild the
        /// list from the device. The last step needs PlayerContext to be set, so Create must have
        /// run first.
        /// </summary>
        private void Reset()
        {
            if (ActiveQueue != null && ActiveQueue.Items != null)
            {
                ActiveQueue.Items.CollectionChanged -= Items_CollectionChanged;
                ActiveQueue.Items.Clear();
            }

            SelectedItems?.Clear();


            Messenger?.UnsubscribeGuarded(ref _propertyChangedMessageToken);
            Messenger?.UnsubscribeGuarded(ref _encoder100MulticastAddToQueueMessageToken);
            Messenger?.UnsubscribeGuarded(ref _encoder100UnicastAddToQueueMessageToken);
            Messenger?.UnsubscribeGuarded(ref _playlistPlayStartedMessageToken);
            PlayerContext.PropertyChanged -= PlayerContext_PropertyChanged;

        }

        /// <summary>
        /// Makes two separate checks. A LabelEnabled change on the channel's AvipLabel made outside
        /// the label dialog, or a PlayMode, Resolution or PlayOnStartup change on the queue, is
        /// pushed with TakeConnectorAsync unless the device applies changes immediately. A Status
        /// change re-syncs the player state, and any message from the queue re-raises all bindings.
        /// </summary>
        private async void DoPropertyChangedMessage(PropertyChangedMessage obj)
        {

            if (ReferenceEquals(obj.Sender, Channel.AvipLabel) && !_isEditingLabels && obj.PropertyName == "LabelEnabled" && DeviceManagerService.DeviceContext.Device.ChangeExecutionMode != ChangeExecutionMode.Immediate)
            {
                await DeviceManagerService.DeviceContext.State.TakeConnectorAsync(Channel);
            }

            if (ReferenceEquals(obj.Sender, ActiveQueue))
            {
                switch (obj.PropertyName)
                {
                    case "PlayMode":
                    case "Resolution":
                    case "PlayOnStartup":
                        if (DeviceManagerService.DeviceContext.Device.ChangeExecutionMode != ChangeExecutionMode.Immediate)
                        {
                            await DeviceManagerService.DeviceContext.State.TakeConnectorAsync(Channel);
                        }
                        break;
                    case "Status":
                        await SetPlayerContextState();

                        break;
                    default:
                        break;
                }
                RaiseAllPropertiesChanged();

            }
        }

        private async void OnEncoder100MulticastAddToQueueMessage(Encoder100MulticastAddToQueueMessage obj)
        {
            await AddEncoder100ToPlayqueue(obj);
        }

        private async void OnEncoder100UnicastAddToQueueMessage(Encoder100UnicastAddToQueueMessage obj)
        {
            await AddEncoder100ToPlayqueue(obj);
        }

        /// <summary>
        /// Rebuilds the items and properties. If playback was requested, it checks CanExecutePlay
        /// up to three times, waiting one second after each miss (about three seconds at most), and
        /// plays only if the flag became true. Otherwise the request is dropped.
        /// </summary>
        private async void OnPlaylistLoadStarted(PlaylistLoadStartedMessage obj)
        {
            await UpdateActiveQueueItems();
            await DeviceManagerService.DeviceContext.State.ActiveQueueUpdatePropertiesAsync(Channel);
            if (obj.StartPlayback)
            {
                int reties = 3;
                int attempts = 1;
                bool enabled = false;
                while (attempts <= reties && !enabled)
                {
                    enabled = CanExecutePlay;
                    if (enabled)
                    {
                        break;
                    }
                    await Task.Delay(1000);
                    attempts++;
                }
                if (enabled)
                {
                    await ActiveQueuePlay();
                }
            }
        }

        /// <summary>
        /// An InsertIndex of -1 means append: with 5 items, addAtIndex is 5, which reaches the
        /// device as position 6. The list is refreshed only if the size limit did not refuse the
        /// add.
        /// </summary>
        private async Task AddEncoder100ToPlayqueue(Encoder100AddMessage encAddMessage)
        {
            var addAtIndex = encAddMessage.InsertIndex;
            if (encAddMessage.InsertIndex == -1)
            {
                addAtIndex = ActiveQueueItemsCount;
            }
            if (await AddActiveQueueItemToQueue(encAddMessage.Item, addAtIndex))
            {
                await UpdateActiveQueueItems();
            }
        }

        private async Task SetPlayerContextState()
        {
            // The queue status is cast straight to PlayerState, so the player state follows the
            // status's numeric value.
            await PlayerContext.ForceStateChangeTo((PlayerState)ActiveQueue.Status);
        }

        public ActiveQueue ActiveQueue
        {
            get
            {
                return _activeQueue;
            }
            set
            {
                _activeQueue = value;
                RaisePropertyChanged("ActiveQueue");
            }
        }

        public int ActiveQueueItemsCount
        {
            get
            {
                return ActiveQueue.Items.Count;
            }
        }

        /// <summary>
        /// The device CurrentIndex is 1-based and this property exposes it 0-based: a CurrentIndex
        /// of 3 reads as 2, and setting 2 writes 3.
        /// </summary>
        public int ActiveQueueCurrentIndex
        {
            get
            {
                return ActiveQueue.CurrentIndex - 1;
            }
            set
            {
                ActiveQueue.CurrentIndex = value + 1;
                RaisePropertyChanged("ActiveQueueCurrentIndex");
            }
        }

        public bool IsActiveQueueEmpty
        {
            get
            {
                return ActiveQueue.Items.Count == 0;
            }
        }

        #region Actions (Controlls)

        /// <summary>
        /// These Can* properties pass PlayerContext flags through. PlayerContext_PropertyChanged
        /// keeps them fresh by raising every property.
        /// </summary>
        public bool CanExecutePlay
        {
            get
            {
                return PlayerContext.CanPlayAsync;
            }
        }

        public bool CanExecutePause
        {
            get
            {
                return PlayerContext.CanPauseAsync;
            }
        }

        public bool CanExecuteStop
        {
            get
            {
                return PlayerContext.CanStopAsync;
            }
        }

        public bool CanExecuteBackwards
        {
            // Stepping back is allowed when repeat is on, or when the current item is not the
            // first (0-based index above 0).
            get { return PlayerContext.CanSkipBackwardsAsync && (ActiveQueue.IsRepeatEnabled || ActiveQueueCurrentIndex > 0); }
        }

        public bool CanExecuteForwards
        {
            // With 4 items and a 0-based current index of 3, the check 3 + 1 < 4 fails, so Next is
            // available only when repeat is on.
            get { return PlayerContext.CanSkipForwardsAsync && (ActiveQueue.IsRepeatEnabled || ((ActiveQueueCurrentIndex + 1) < ActiveQueueItemsCount)); }
        }

        public bool CanChangeResolution
        {
            get
            {
                return PlayerContext.CanChangeResolutionAsync;
            }
        }

        public bool CanChangeRepeat
        {
            get
            {
                return PlayerContext.CanChangeRepeatAsync;
            }
        }

        public bool CanRemoveSelectedItems
        {
            get
            {
                return PlayerContext.CanRemoveSelectedItemsAsync;
            }
        }

        public bool CanClearActiveQueue
        {
            get
            {
                return PlayerContext.CanClearActiveQueueAsync;
            }
        }

        public bool CanMoveItems
        {
            get
            {
                return PlayerContext.CanMoveItemsAsync;
            }
        }

        public override bool CanInsertItems
        {
            get
            {
                return PlayerContext.CanInsertItemsAsync;
            }
        }


        public bool CanDragInternalStorageItem
        {
            get
            {
                return PlayerContext.CanDragInternalStorageItemAsync;
            }
        }


        public bool CanShowAvipLabels
        {
            get
            {
                // Needs both the vendor setting and the current operating state to allow labels.
                return VendorService.Vendor.ShowAvipLabels && ManagePlaylistsOperatingContext.State.CanShowAvipLabels;
            }
        }


        public bool CanEditSelectedItem
        {
            get
            {
                return PlayerContext.CanEditSelectedItemAsync;
            }
        }


        public string PlayingText
        {
            get
            {
                return PlayerContext.PlayingText;
            }
        }

        public ManagePlaylistsOperatingState OperatingMode
        {
            get
            {
                return ManagePlaylistsOperatingContext.ManagePlaylistsOperatingState;
            }
        }


        #endregion

        public ObservableCollection<IActiveQueueItem> SelectedItems { get; set; }


        /// <summary>
        /// A dropped playlist loads the configured playlist whose FullName matches the item name.
        /// Any other dropped item is inserted or moved on the device according to the drag
        /// behaviour, and the local list is then rebuilt.
        /// </summary>
        protected override async void OnPreviewDrop(object dropItem)
        {
            if (dropItem is ActiveQueueDropContext aqDropContext && aqDropContext.ActiveQueueItem != null)
            {
                IActiveQueueItem aqi = null;
                aqi = ActiveQueueItemBase.FromIPlaylistDroppable((aqDropContext).ActiveQueueItem);
                if (aqi == null)
                {
                    return;
                }

                if (aqi is ActiveQueueItemPlaylist)
                {
                    var playlist = ConfigurationService.Configuration.Resources.Playlists.FirstOrDefault(p => p.FullName == aqi.Name);
                    UsageReporting.ReportUsage("ActiveQueueViewModel_Drop_Playlist", $"{Channel.FullName} {playlist.Number} \"{playlist.Name}\"");
                    await DeviceManagerService.DeviceContext.State.PlaylistLoadAsync(playlist, Channel, false);
                }
                else
                {
                    switch (aqDropContext.PlaylistItemDragBehviour)
                    {
                        case PlaylistItemDragBehviour.Insert:
                            UsageReporting.ReportUsage("ActiveQueueViewModel_Drop_Insert", $"{Channel.FullName} \"{aqi.Path}\" {aqDropContext.InsertIndex}");
                            await AddActiveQueueItemToQueue(aqi, aqDropContext.InsertIndex);
                            break;
                        case PlaylistItemDragBehviour.Move:
                            var newIndex = aqDropContext.InsertIndex;
                            // Worked values: an item with Index 5 dropped at InsertIndex 2 moves
                            // to 3, while the same item dropped at InsertIndex 7 moves to 7.
                            if (aqDropContext.InsertIndex < aqi.Index)
                            {
                                // Moving to a lower index.
                                newIndex = aqDropContext.InsertIndex + 1;
                            }
                            UsageReporting.ReportUsage("ActiveQueueViewModel_Drop_Move", $"{Channel.FullName} \"{aqi.Path}\" {aqi.Index} {newIndex}");
                            await DeviceManagerService.DeviceContext.State.ActiveQueueMoveItemAsync(Channel, aqi.Index, newIndex);

                            break;
                        default:
                            break;
                    }
                    await UpdateActiveQueueItems();
                }
            }
        }

        /// <summary>
        /// Returns false without contacting the device when the queue already holds
        /// MaxPlayQueueItemsCount items. Otherwise the 0-based index is sent as a 1-based position:
        /// index 0 becomes 1.
        /// </summary>
        private async Task<bool> AddActiveQueueItemToQueue(IActiveQueueItem activeQueueItem, int index)
        {
            if (ActiveQueueItemsCount >= MaxPlayQueueItemsCount)
                return false;
            await DeviceManagerService.DeviceContext.State.ActiveQueueAddItemAsync(Channel, activeQueueItem, index + 1);
            return true;
        }

        /// <summary>
        /// Brings the local list in line with the device's list in place. Items the device no
        /// longer reports are removed, and reported items not yet present are inserted, while items
        /// in both lists are left as they are. The ToList snapshots are needed because Except reads
        /// the collection lazily while the loop changes it.
        /// </summary>
        public async Task UpdateActiveQueueItems()
        {
            var items = await DeviceManagerService.DeviceContext.State.ActiveQueueGetItemsAsync(Channel);
            foreach (var oldItem in ActiveQueue.Items.Except(items).ToList())
            {
                ActiveQueue.Items.Remove(oldItem);
            }
            foreach (var newItem in items.Except(ActiveQueue.Items).ToList())
            {
                // Index is 1-based, so an item with Index 3 goes to position 2. Removals run first
                // so that these positions line up with the shortened list.
                ActiveQueue.Items.Insert(newItem.Index - 1, newItem);
            }
            RaisePropertyChanged("IsActiveQueueEmpty");
        }

        public IEnumerable<Resolution> Resolutions { get; private set; }

        #region commands

        [WCCommand(nameof(ActiveQueuePlay))]
        public async Task ActiveQueuePlay()
        {
            UsageReporting.ReportUsage("ActiveQueueViewModel_Play", Channel?.FullName ?? "");
            await PlayerContext.PlayAsync();
        }

        [WCCommand(nameof(ActiveQueuePause))]
        public async Task ActiveQueuePause()
        {
            UsageReporting.ReportUsage("ActiveQueueViewModel_Pause", Channel?.FullName ?? "");
            await PlayerContext.PauseAsync();
        }

        [WCCommand(nameof(ActiveQueueStop))]
        public async Task ActiveQueueStop()
        {
            UsageReporting.ReportUsage("ActiveQueueViewModel_Stop", Channel?.FullName ?? "");
            await PlayerContext.StopAsync();
        }

        [WCCommand(nameof(ActiveQueuePrevious), nameof(CanExecuteBackwards))]
        public async Task ActiveQueuePrevious()
        {
            UsageReporting.ReportUsage("ActiveQueueViewModel_Previous", Channel?.FullName ?? "");
            await PlayerContext.PreviousAsync();
        }

        [WCCommand(nameof(ActiveQueueNext), nameof(CanExecuteForwards))]
        public async Task ActiveQueueNext()
        {
            UsageReporting.ReportUsage("ActiveQueueViewModel_Next", Channel?.FullName ?? "");
            await PlayerContext.NextAsync();
        }

        [WCCommand(nameof(ActiveQueueRemoveItem), nameof(CanRemoveSelectedItems))]
        public async Task ActiveQueueRemoveItem()
        {
            // Logs the channel name followed by the selected item indices, joined by commas.
            UsageReporting.ReportUsage("ActiveQueueViewModel_RemoveItems", Channel?.FullName + " " + string.Join(", ", SelectedItems?.Select(i => i.Index)));
            await PlayerContext.RemoveSelectedItemsAsync();
        }

        [WCCommand(nameof(ActiveQueueClearQueue), nameof(CanClearActiveQueue))]
        public async Task ActiveQueueClearQueue()
        {
            UsageReporting.ReportUsage("ActiveQueueViewModel_ClearQueue", Channel?.FullName ?? "");
            await PlayerContext.ClearActiveQueueAsync();
        }

        [WCCommand(nameof(ActiveQueueEditSelectedItem), nameof(CanEditSelectedItem))]
        public async Task ActiveQueueEditSelectedItem()
        {
            // Opens one edit dialog per selected item, highest Index first, and applies an edit
            // only when the user confirms. Each dialog view model is disposed when its dialog
            // closes.
            foreach (var item in SelectedItems.OrderByDescending(a => a.Index))
            {
                using (EditQueueItemDialogViewModel eivm = ObjectCreator.CreateAndStart<EditQueueItemDialogViewModel>(new { ActiveQueueItem = item, ActiveQueue }))
                {
                    if (await InteractionService.ShowContentDialogAsync(eivm) == MessageDialogButtons.Affirmative)
                    {
                        await PlayerContext.EditSelectedItemAsync(item);
                    }
                }
            }
        }

        [WCCommand(nameof(ActiveQueueSaveAsPlaylist))]
        public async Task ActiveQueueSaveAsPlaylist()
        {
            try
            {
                // Offers the named playlists on this channel's card slot, with the queue's
                // resolution preset. When the user confirms, the save is handed on through a
                // messenger message rather than done here. Any exception is logged and swallowed.
                var playlists = ConfigurationService.Configuration.Resources.Playlists.Where(p => !string.IsNullOrWhiteSpace(p.Name)
                                                                        && p.Slot == Channel.Card.FullName);
                SaveQueueAsPlaylistDialogViewModel vm = ObjectCreator.CreateAndStart<SaveQueueAsPlaylistDialogViewModel>(playlists, Channel);
                vm.Resolution = ActiveQueue.Resolution;
                await InteractionService.ShowContentDialogAsync(vm);
                if (vm.Result == MessageDialogButtons.Affirmative)
                {
                    Messenger?.Publish(new PlaylistPlayqueueSaveMessage(this, vm, ActiveQueue, vm.IsNewPlaylist));
                }
            }

            catch (Exception e)
            {
                MvvmCross.MvxOldLog.TaggedError("IPS", $" {this}.ActiveQueueSaveAsPlaylist: {e.Message}");
            }
        }

        [WCCommand(nameof(ShowLabelSettings))]
        public async Task ShowLabelSettings()
        {
            UsageReporting.ReportUsage("ActiveQueueViewModel_ShowLabelSettings", Channel?.FullName ?? "");
            // Suppresses the connector take in DoPropertyChangedMessage while the dialog may
            // toggle labels.
            _isEditingLabels = true;
            ManageAvipLabelSettingsDialogViewModel vm = ObjectCreator.CreateAndStart<ManageAvipLabelSettingsDialogViewModel>(Channel.Card as Media4KInputCard, Channel);
            await InteractionService.ShowContentDialogAsync(vm);
            _isEditingLabels = false;
        }

        #endregion
    }
}
