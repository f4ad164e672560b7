/*
 * Shows the stored playlists of a PlaylistsContentProvider as media-browser items, and keeps that
 * list in step with messenger requests to create, edit, remove and fill playlists. Create
 * subscribes to the play-queue save and encoder messages until disposal, then loads the list.
 * OnNavigatingTo adds the edit and remove subscriptions and a collection hook, then reloads.
 * OnNavigatingFrom undoes those steps and cancels any load still running. Each LoadItems call
 * replaces the shared cancellation source, so a newer load stops an older one.
 */
using Panther.Core.Model.Playlists.MediaBrowser.MediaItemViewModels;
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Devices.Playlists.ContentProviders;
using Panther.Core.Providers;
using Panther.Core.ViewModels.Dialogs.Playlists;
using Panther.Core.ViewModels.Dialogs.Playlists.MediaBrowser.MediaItemViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Panther.Core.ViewModels.Dialogs.Mediabrowser.MediaProviderViewModels
{
    public class PlaylistsMediaProviderViewModel : MediaProviderViewModelBase<PlaylistsContentProvider>
    {
        #region Fields

        private bool _loading;
        private IMediaBrowserItemViewModel _selectedItem;
        private bool _isDragStarted;
        /// <summary>
        /// The remove and edit tokens live only between OnNavigatingTo and OnNavigatingFrom; the
        /// other three tokens are kept from Create until OnDisposeManaged.
        /// </summary>
        private MvxSubscriptionToken _playlistRemoveMessageToken;
        private MvxSubscriptionToken _playlistEditMessageToken;
        private MvxSubscriptionToken _playlistPlayqueueSaveMessageToken;
        private MvxSubscriptionToken _encoder100MulticastAddToPlaylistMessageToken;
        private MvxSubscriptionToken _encoder100UnicastAddToPlaylistMessageToken;
        private ObservableCollection<IMediaBrowserItemViewModel> _items = new ObservableCollection<IMediaBrowserItemViewModel>();
        /// <summary>
        /// Holds the source of the load currently running; LoadItems sets it back to null only when
        /// that same load finishes.
        /// </summary>
        private CancellationTokenSource? _cts;
        #endregion Fields

        #region Properties

        public string? ProviderName => Provider?.Name;

        public bool IsRootEmpty => Items.Count() == 0;

        /// <summary>
        /// With a fixed total of 20 slots, 20 or more used slots count as full, which also disables
        /// AddPlaylist through CanExecuteAddPlaylist.
        /// </summary>
        public bool IsFull => SavedItems_Count >= Items_Total;

        public bool IsLoading
        {
            get => _loading;
            set
            {
                _loading = value;
                RaisePropertyChanged("IsLoading");
            }
        }

        public int SavedItems_Count => Provider?.UsedPlaylistSlots ?? 0;
        public int Items_Total => 20;

        public ObservableCollection<IMediaBrowserItemViewModel> Items
        {
            get
            {
                return _items;
            }
            set
            {
                _items = value;
                RaisePropertyChanged("Items");
            }
        }
        public IMediaBrowserItemViewModel? SelectedItem
        {
            get => _selectedItem;
            set
            {
                _selectedItem = value;
                RaisePropertyChanged("SelectedItem");
            }
        }

        public List<Type> DragSupportedItemTypes { get; } = new List<Type>();

        public bool IsDragStarted
        {
            get => _isDragStarted;
            set
            {
                // The drag message is published only on a real change of state and only when
                // something is selected, but the property-changed event is raised every time.
                if (_isDragStarted != value)
                {
                    if (SelectedItem != null)
                    {
                        Messenger.Publish(new DragStartedChangedMessage(SelectedItem, value));
                    }
                }
                _isDragStarted = value;
                RaisePropertyChanged(nameof(IsDragStarted));
            }
        }

        public MediaBrowserItemViewModelFactory Factory { get; } = new MediaBrowserItemViewModelFactory();

        #endregion Properties

        #region Constructors

        public PlaylistsMediaProviderViewModel()
        {
            DragSupportedItemTypes.Add(typeof(PlaylistMediaBrowserItemViewModel));
        }

        #endregion Constructors

        #region Methods

        private void Items_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            // Raising every property refreshes derived values such as IsRootEmpty and IsFull
            // whenever items are added or removed.
            this.RaiseAllPropertiesChanged();
        }
        public override void Create(PlaylistsContentProvider provider)
        {
            base.Create(provider);

            _playlistPlayqueueSaveMessageToken = Messenger.Subscribe<PlaylistPlayqueueSaveMessage>(PlaylistPlayqueueSaveRequestedAsync);
            _encoder100MulticastAddToPlaylistMessageToken = Messenger.SubscribeOnMainThread<Encoder100MulticastAddToPlaylistMessage>(OnEncoder100MulticastAddToPlaylistMessage);
            _encoder100UnicastAddToPlaylistMessageToken = Messenger.SubscribeOnMainThread<Encoder100UnicastAddToPlaylistMessage>(OnEncoder100UnicastAddToPlaylistMessage);

            // OnNavigatingTo calls LoadItems again, and that second call cancels this one through
            // the shared cancellation source.
            LoadItems();
        }

        public override void OnNavigatingTo()
        {
            _playlistRemoveMessageToken = Messenger.Subscribe<PlaylistRemoveMessage>(PlaylistRemoveRequestedAsync);
            _playlistEditMessageToken = Messenger.Subscribe<PlaylistEditMessage>(PlaylistEditRequestedAsync);
            Items.CollectionChanged += Items_CollectionChanged;
            LoadItems();
            RaisePropertyChanged("SelectedItem");
            RaisePropertyChanged("SavedItems_Count");

            base.OnNavigatingTo();
        }

        public override void OnNavigatingFrom()
        {
            // The handler is detached here so that reloading or clearing the list while away from
            // the view raises no property refreshes.
            Items.CollectionChanged -= Items_CollectionChanged;

            Messenger?.UnsubscribeGuarded(ref _playlistRemoveMessageToken);
            Messenger?.UnsubscribeGuarded(ref _playlistEditMessageToken);

            // Cancelling makes a running LoadItems stop adding items at its next cancellation
            // check.
            _cts?.Cancel();
            base.OnNavigatingFrom();
        }

        protected override void OnDisposeManaged()
        {
            // Every item is taken to be a PlaylistMediaBrowserItemViewModel; the cast result is
            // used with no null check.
            foreach (var item in Items)
            {
                (item as PlaylistMediaBrowserItemViewModel)!.Dispose();
            }

            Messenger?.UnsubscribeGuarded(ref _playlistPlayqueueSaveMessageToken);
            Messenger?.UnsubscribeGuarded(ref _encoder100MulticastAddToPlaylistMessageToken);
            Messenger?.UnsubscribeGuarded(ref _encoder100UnicastAddToPlaylistMessageToken);
            Items.Clear();
            base.OnDisposeManaged();
        }
        /// <summary>
        /// Runs as async void, so callers cannot await it; any exception other than cancellation is
        /// not caught here.
        /// </summary>
        public async void LoadItems()
        {
            _cts?.Cancel(true);
            // The local copy lets this call keep checking its own source even after a later call
            // replaces _cts.
            var newCTS = _cts = new CancellationTokenSource();

            IsLoading = true;
            try
            {
                foreach (var item in Items)
                {
                    (item as PlaylistMediaBrowserItemViewModel)!.Dispose();
                }
                Items.Clear();

                await foreach (var media4KPlayListItem in Provider.GetStoredPlaylists())
                {
                    // The token is not passed to GetStoredPlaylists, so cancellation is checked
                    // between items and ends the loop without throwing.
                    if (newCTS.IsCancellationRequested)
                        break;

                    Items.Add(Factory.Create(media4KPlayListItem));
                }
            }
            catch (OperationCanceledException ex)
            {
                MvxOldLog.TaggedTrace("playlist", "LoadItems canceled", ex);
            }
            finally
            {
                // A superseded load leaves IsLoading alone. If call A is cancelled by call B, A
                // finds _cts pointing at B's source and does nothing, and only B clears the flag.
                if(ReferenceEquals( newCTS, _cts))
                {
                    _cts = null;
                    IsLoading = false;
                }
            }
        }

        private async void OnEncoder100MulticastAddToPlaylistMessage(Encoder100MulticastAddToPlaylistMessage obj)
        {
            // The encoder entry goes only to a selected playlist item; if nothing is selected, or
            // the selection is another item type, the message is dropped.
            if (SelectedItem != null && SelectedItem is PlaylistMediaBrowserItemViewModel)
            {
                await (SelectedItem as PlaylistMediaBrowserItemViewModel)!.AddEncoder100ToPlaylist(obj);
            }
        }

        private async void OnEncoder100UnicastAddToPlaylistMessage(Encoder100UnicastAddToPlaylistMessage obj)
        {
            if (SelectedItem != null && SelectedItem is PlaylistMediaBrowserItemViewModel)
            {
                await (SelectedItem as PlaylistMediaBrowserItemViewModel)!.AddEncoder100ToPlaylist(obj);
            }
        }

        public bool CanExecuteAddPlaylist => !IsFull;
        [WCCommand("AddPlaylist", "CanExecuteAddPlaylist")]
        public async Task AddPlaylist()
        {
            try
            {
                // Opens the add dialog in create mode for the provider's channel.
                var vm = ObjectCreator.CreateAndStart<AddEditPlaylistDialogViewModel>(new { editing = false, channel = Provider.Channel });

                await InteractionService.ShowContentDialogAsync(vm);

                if (vm.Result == MessageDialogButtons.Affirmative)
                {
                    // Only an affirmative result creates the playlist, and the new item becomes
                    // the selection.
                    SelectedItem = await AddNewPlaylistMediaBrowserItem(vm.Name, vm.Resolution, vm.Channel.Card.FullName);
                }
            }
            catch (Exception ex)
            {
                MvxOldLog.TaggedError("IPS", $" {this}.AddIPStream: {ex.Message}");
            }
        }

        /// <summary>
        /// Stores the playlist through the provider first, then places its view model in the list
        /// by its playlist Number.
        /// </summary>
        private async Task<Panther.Core.ViewModels.Dialogs.Playlists.MediaBrowser.MediaItemViewModels.IMediaBrowserItemViewModel> AddNewPlaylistMediaBrowserItem(string name, Model.Resolution resolution, string slot)
        {
            var newMediaBrowserItem = Factory.Create(await Provider.AddNewStoredPlaylistAsync(name, resolution, slot));

            // Number counts from 1 and the list index from 0. With 3 items, Number 5 gives index
            // 4, which is past the end, so the item is appended. Number 2 is inserted at index 1,
            // and Number 4 gives index 3, which Insert treats as the end.
            if ((newMediaBrowserItem.Item as Model.Playlists.MediaBrowser.PlaylistItem)!.Number - 1 > Items.Count)
            {
                Items.Add(newMediaBrowserItem);
            }
            else
            {
                Items.Insert((newMediaBrowserItem.Item as Model.Playlists.MediaBrowser.PlaylistItem)!.Number - 1, newMediaBrowserItem);
            }

            return newMediaBrowserItem;
        }

        /// <summary>
        /// Either creates a new playlist or overwrites the one with the matching Number. The
        /// playlist is cleared, filled with the active queue's items, refreshed, and then saved
        /// through the provider.
        /// </summary>
        private async void PlaylistPlayqueueSaveRequestedAsync(PlaylistPlayqueueSaveMessage obj)
        {
            PlaylistMediaBrowserItemViewModel newItem;

            if (obj.CreateNewPlaylist)
            {
                var mediaBrowserItem = await AddNewPlaylistMediaBrowserItem(obj.Details.Name, obj.Details.Resolution, obj.Details.Channel.Card.FullName);

                newItem = mediaBrowserItem as PlaylistMediaBrowserItemViewModel;
            }
            else
            {
                newItem = Items.FirstOrDefault(p => (p.Item as Model.Playlists.MediaBrowser.PlaylistItem)!.Number == obj.Details.Number) as PlaylistMediaBrowserItemViewModel;
                if (newItem == null)
                {
                    // If no list entry has the requested Number, nothing is cleared or saved.
                    MvxOldLog.TaggedError("IPS", $" {this}.PlaylistPlayqueueSave: no playlist {obj.Details.Number}");
                    return;
                }
                newItem.Item.Name = obj.Details.Name;
                newItem.Item.Resolution = obj.Details.Resolution;
            }

            await newItem!.PlaylistClearItems();

            foreach (var item in obj.ActiveQueue.Items)
            {
                // Each queue item is inserted at its own Index, one await at a time, so the
                // inserts reach the device in queue order.
                await DeviceManagerService.DeviceContext!.State.PlaylistInsertItemAtAsync(newItem.Item.Item, item, item.Index);
            }

            await newItem.UpdatePlaylistItems();

            // Name and resolution set above, and the contents just written, are saved to the
            // provider only at this point.
            await UpdateItemAsync(newItem.Item);
        }

        private async void PlaylistEditRequestedAsync(PlaylistEditMessage obj)
        {
            await UpdateItemAsync(obj.Item);
        }

        /// <summary>
        /// A failed provider update is logged and swallowed, so the list entry keeps any changes
        /// already made to it.
        /// </summary>
        public async Task UpdateItemAsync(Model.Playlists.MediaBrowser.PlaylistItem item)
        {
            try
            {
                await Provider.UpdateStoredPlaylistAsync(item);
            }
            catch (Exception ex)
            {
                MvxOldLog.TaggedError("IPS", $" {this}.UpdateItem: {item.Name} {ex.Message}");
            }
        }


        private async void PlaylistRemoveRequestedAsync(PlaylistRemoveMessage obj)
        {
            await RemovePlaylistItemAsync(obj.Item);
        }

        public async Task RemovePlaylistItemAsync(Panther.Core.Model.Playlists.MediaBrowser.PlaylistItem item)
        {
            try
            {
                // The provider removal runs first; if it throws, the list entry stays in place.
                await Provider.RemoveStoredPlaylistAsync(item);

                // The entry is matched by comparing its underlying Item with the removed
                // playlist's Item.
                var remItem = Items.FirstOrDefault(i => (i.Item  as Model.Playlists.MediaBrowser.PlaylistItem)!.Item == item.Item);

                Items.Remove(remItem);
            }
            catch (Exception ex)
            {
                MvxOldLog.TaggedError("IPS", $" {this}.RemovePlaylistItem: {item.Name} {ex.Message}");
            }
        }

        #endregion Methods
    }
}
