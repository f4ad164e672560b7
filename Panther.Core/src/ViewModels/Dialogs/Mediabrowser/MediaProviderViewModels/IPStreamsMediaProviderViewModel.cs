using MvvmCross.ViewModels;
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Devices.Playlists.ContentProviders;
using Panther.Core.Providers;
using Panther.Core.ViewModels.Dialogs.Playlists;
using Panther.Core.ViewModels.Dialogs.Playlists.MediaBrowser;
using Panther.Core.ViewModels.Dialogs.Playlists.MediaBrowser.MediaItemViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using Panther.Core.Model.Playlists.MediaBrowser;
using Panther.Core.Model.Playlists.MediaBrowser.MediaItemViewModels;
using Panther.Core.Extensions;
using System.Collections.Specialized;
using Panther.Core.Model;

namespace Panther.Core.ViewModels.Dialogs.Mediabrowser.MediaProviderViewModels
{
    public class IPStreamsMediaProviderViewModel : MediaProviderViewModelBase<IPStreamContentProvider>
    {
        private bool _loading = false;

        #region Properties


        // Used to set the provider name for display
        public string ProviderName => Provider?.Name;

        #region Selection Description properties
        // Used to enable / disable add, remove and clear buttons as appropriate on a per group basis
        public bool IsRootEmpty => Items.Count(i => i.Group == GroupNamesEnum.Saved) == 0;
        public bool IsDiscoveredItemsEmpty => Items.Count(i => i.Group == GroupNamesEnum.Discovered) == 0;
        // Used to enable / disable add and remove buttons depending on whether we have the maximum items
        public bool IsFull => SavedItems_Count >= Items_Total;

        // Used to display and bind to a spinner on the UI that is visible while the provider is loading its array of MediaProviderItems
        public bool IsLoading
        {
            get => _loading;
            set
            {
                _loading = value;
                RaisePropertyChanged(nameof(IsLoading));
            }
        }

        public int SavedItems_Count => Items.Where(i => i.Group == GroupNamesEnum.Saved).Count();
        public int Items_Total => ConfigurationService.Configuration.Resources.IPStreams.Count;
        /// <summary>
        /// Items_Total is the configured stream limit, not the size of Items. With 8 configured and
        /// 5 saved this gives 3, and it goes negative if more are saved than configured.
        /// </summary>
        public int Items_Available => Items_Total - SavedItems_Count;
        #endregion

        /// <summary>
        /// The new modifier hides the base Items. Code reading Items through a
        /// MediaProviderViewModelBase reference gets the base member, not this collection.
        /// </summary>
        public new ObservableCollection<IMediaBrowserItemViewModel> Items
        {
            get => _items;
            set
            {
                _items = value;
                RaisePropertyChanged(nameof(Items));
            }
        }

        private ObservableCollection<IMediaBrowserItemViewModel> _items = [];

        private IMediaBrowserItemViewModel _selectedItem = null;
        public IMediaBrowserItemViewModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                _selectedItem = value;
                RaisePropertyChanged(nameof(SelectedItem));
            }
        }

        private bool _isDragStarted = false;
        public bool IsDragStarted
        {
            get => _isDragStarted;
            set
            {
                // Publishes only on an actual change, before the value is stored, with the
                // SelectedItem current at that moment. Setting the same value still raises
                // PropertyChanged.
                if (_isDragStarted != value)
                {
                    Messenger.Publish(new DragStartedChangedMessage(SelectedItem, value));
                }

                _isDragStarted = value;
                RaisePropertyChanged(nameof(IsDragStarted));
            }
        }

        #endregion

        #region Fields

        public bool CanAddToLists { get; set; } = true;

        public List<Type> DragSupportedItemTypes { get; } = [];

        public MediaBrowserItemViewModelFactory Factory { get; } = new MediaBrowserItemViewModelFactory();

        private bool _canRefresh = true;
        private bool _canFind = true;

        #endregion

        #region MessageToken  Variables

        // Token required to listen for IPStreamRemoveMessage messages.
        private MvxSubscriptionToken? _IPStreamRemoveMessageToken = null;
        // Token required to listen for IPStreamEditMessage messages.
        private MvxSubscriptionToken? _IPStreamEditMessageToken = null;
        // Token required to listen for Encoder100RemoveMessage messages.
        private MvxSubscriptionToken? _Encoder100RemoveMessageToken = null;
        // Token required to listen for Encoder100DiscoveredMessage messages.
        private MvxSubscriptionToken? _Encoder100DiscoveredMessageToken = null;
        // Token required to listen for EztvChannelDiscoveredMessage messages.
        private MvxSubscriptionToken? _EztvChannelDiscoveredMessageToken = null;

        #endregion

        #region Constructors
        public IPStreamsMediaProviderViewModel()
        {
            // The three item view model types this panel creates, declared as draggable.
            DragSupportedItemTypes.Add(typeof(IPStreamMediaBrowserItemViewModel));
            DragSupportedItemTypes.Add(typeof(Encoder100MediaBrowserItemViewModel));
            DragSupportedItemTypes.Add(typeof(EztvChannelMediaBrowserItemViewModel));
        }

        /// <summary>
        /// SavedItems_Count, IsFull, IsRootEmpty and the other counts are computed from Items, so
        /// every change re-raises all properties.
        /// </summary>
        private void Items_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e) => RaiseAllPropertiesChanged();

        /// <summary>
        /// Must run before navigation, because LoadItems copies CanAddToLists onto each item it
        /// creates.
        /// </summary>
        public void Create(IPStreamContentProvider provider, bool canAddToLists)
        {
            CanAddToLists = canAddToLists;
            Layout = VendorService.Vendor.IPStreamListDefaultLayout;
            base.Create(provider);
        }

        public override void OnNavigatingTo()
        {
            // Register for IPStreamRemoveMessage messages.
            _IPStreamRemoveMessageToken = Messenger.Subscribe<IPStreamRemoveMessage>(IPStreamRemoveRequestedAsync);
            // Register for Encoder100RemoveMessage messages.
            _Encoder100RemoveMessageToken = Messenger.Subscribe<Encoder100RemovedMessage>(Encoder100RemoveRequestedAsync);
            // Register for Encoder100DiscoveredMessage messages.
            _Encoder100DiscoveredMessageToken = Messenger.Subscribe<Encoder100DiscoveredMessage>(Encoder100DicoveredRequestedAsync);
            // Register for IPStreamEditMessage messages.
            _IPStreamEditMessageToken = Messenger.Subscribe<IPStreamEditMessage>(IPStreamEditRequestedAsync);
            // Register for EztvChannelDiscoveredMessage messages.
            _EztvChannelDiscoveredMessageToken = Messenger.Subscribe<EztvChannelDiscoveredMessage>(EztvChannelDicoveredRequestedAsync);

            // The handler is bound to the collection held now and is detached from whatever Items
            // holds at navigate-from, so Items should not be replaced while the panel is shown.
            Items.CollectionChanged += Items_CollectionChanged;

            // Start loading items!
            LoadItems();
            base.OnNavigatingTo();
        }

        public override void OnNavigatingFrom()
        {
            Items.CollectionChanged -= Items_CollectionChanged;
            // Ensure we are no longer subscribed to IPStreamRemoveMessage.
            Messenger?.UnsubscribeGuarded(ref _IPStreamRemoveMessageToken);
            // Ensure we are no longer subscribed to IPStreamEditMessage.
            Messenger?.UnsubscribeGuarded(ref _IPStreamEditMessageToken);
            // Ensure we are no longer subscribed to Encoder100RemovedMessage.
            Messenger?.UnsubscribeGuarded(ref _Encoder100RemoveMessageToken);
            // Ensure we are no longer subscribed to Encoder100DiscoveredMessage.
            Messenger?.UnsubscribeGuarded(ref _Encoder100DiscoveredMessageToken);
            // Ensure we are no longer subscribed to EztvChannelDiscoveredMessage.
            Messenger?.UnsubscribeGuarded(ref _EztvChannelDiscoveredMessageToken);
            // If we are currently loading items, cancel it.
            _cts?.Cancel();
            base.OnNavigatingFrom();
        }

        #endregion

        #region LoadItems (Task)

        /// <summary>
        /// Populates the Items list with items from the provider
        /// </summary>
       
        // Need the cancellation token so we don't add old items to the Items once the user has moved away.
        private CancellationTokenSource? _cts;
        public async void LoadItems()
        {
            // If we are currently loading items, cancel it, but should never happen!
            _cts?.Cancel(true);
            // Get a new CancellationTokenSource, note : _cts is set to null in the try finally before load exits
            var newCTS = _cts = new CancellationTokenSource();

            IsLoading = true;

            try
            {
                // Clear any items that may be still loaded in Items
                Items.Clear();

                // Cancellation is checked only between items, so a fetch already in progress is
                // still awaited. A cancelled load also leaves each later loop at its first item.
                await foreach (var item in Provider.GetStoredIPStreams())
                {
                    // See if we were cancelled at this stage.
                    if (newCTS.IsCancellationRequested)
                    {
                        // If we were, bail out...
                        break;
                    }

                    var mbItemViewModel = Factory.Create(item);

                    // Copied once per item at creation, so changing CanAddToLists later does not
                    // reach items already in the list.
                    mbItemViewModel.CanAddToLists = this.CanAddToLists;
                    Items.Add(mbItemViewModel);
                }

                await foreach (var enc in Provider.GetDiscoveredEncoder100s())
                {
                    // See if we were cancelled at this stage.
                    if (newCTS.IsCancellationRequested)
                    {
                        // If we were, bail out...
                        break;
                    }

                    var mbItemViewModel = Factory.Create(enc);

                    mbItemViewModel.CanAddToLists = this.CanAddToLists;
                    Items.Add(mbItemViewModel);
                }

                await foreach (var enc in Provider.GetDiscoveredEztvChannels())
                {
                    // See if we were cancelled at this stage.
                    if (newCTS.IsCancellationRequested)
                    {
                        // If we were, bail out...
                        break;
                    }

                    var mbItemViewModel = Factory.Create(enc);

                    mbItemViewModel.CanAddToLists = this.CanAddToLists;
                    Items.Add(mbItemViewModel);
                }

            }
            finally
            {
                // If we are the current load operation
                if (newCTS == _cts)
                {
                    // reset then lose the CTS and set IsLoading to false
                    _cts = null;
                    // Only the load whose source is still current clears the flag. If LoadItems
                    // runs again mid-load, the older call's finally sees a different _cts and
                    // leaves IsLoading to the newer call.
                    IsLoading = false;
                }
            }
        }

        #endregion
        #region IPStream Command Code

        /// <summary>
        /// Determines whether the CanRefreshDiscoveredEncoders command (and MenuFlyoutItem) are enabled
        /// </summary>
        public bool CanRefreshDiscoveredEncoders
        {
            get => _canRefresh;
            set
            {
                _canRefresh = value;
                RaisePropertyChanged(nameof(CanRefreshDiscoveredEncoders));
                RaisePropertyChanged(nameof(IsDiscoveredItemsEmpty));
            }
        }

        /// <summary>
        /// Determines whether the FindEncoder100 command (and MenuFlyoutItem) are enabled
        /// </summary>
        public bool CanFindEncoder100
        {
            get => _canFind;
            set
            {
                _canFind = value;
                RaisePropertyChanged(nameof(CanFindEncoder100));
                RaisePropertyChanged(nameof(IsDiscoveredItemsEmpty));
            }
        }

        /// <summary>
        /// Determines whether the AddIPStream command (and MenuFlyoutItem) are enabled
        /// </summary>
        public bool CanExecuteAddIPStream => !IsFull;

        /// <summary>
        /// Command to add a new IP stream to the list of stored IP Streams.
        /// </summary>
        [WCCommand("AddIPStream", nameof(CanExecuteAddIPStream))]
        public async Task AddIPStream()
        {
            try
            {
                var vm = ObjectCreator.CreateAndStart<AddEditIPStreamDialogViewModel>(false);

                await InteractionService.ShowContentDialogAsync(vm);

                // Only an affirmative result touches the provider; any other result leaves the
                // list unchanged.
                if (vm.Result == MessageDialogButtons.Affirmative)
                {
                    var item = await Provider.AddNewStoredIPStreamAsync(vm.Name, vm.URL, vm.ItemMode, vm.ItemKey);
                    var viewModel = Factory.Create(item);

                    // Saved streams are loaded before any discovered item, and discovered items
                    // are appended, so saved streams sit at the front of Items in number order.
                    // Number is 1-based: a stream numbered 3 goes to index 2. An index past the
                    // end throws, and the catch below logs it.
                    Items.Insert((viewModel.Item as IPStreamItem).Number - 1, viewModel);
                    SelectedItem = viewModel;
                }
            }
            catch (Exception ex)
            {
                // Failures from the dialog or the provider are logged and not rethrown, so the
                // command's task completes normally.
                MvxOldLog.TaggedError("IPS", $" {this}.AddIPStream: {ex.Message}");
            }
        }

        /// <summary>
        /// Command to refresh the list of discovered encoders.
        /// </summary>
        [WCCommand("RefreshDiscoveredEncoders", nameof(CanRefreshDiscoveredEncoders))]
        public async Task RefreshDiscoveredEncoders()
        {
            try
            {
                // Disable the refresh and find commands while refreshing
                CanFindEncoder100 = false;
                CanRefreshDiscoveredEncoders = false;

                await Encoder100Service.RefreshMonitorService();

                // Only Eztv channel items are cleared, and encoder items stay in place. The clear
                // sits between the encoder refresh and the channel refresh, so any channel added
                // after this point is kept.
                Items.RemoveAll(item => item is EztvChannelMediaBrowserItemViewModel);

                await EztvServerService.RefreshChannelListAsync();

                // Keeps both commands disabled for two more seconds after the refreshes return.
                await Task.Delay(2000);
            }
            catch (Exception ex)
            {
                MvxOldLog.TaggedError("IPS", $" {this}.Refresh: {ex.Message}");
            }
            finally
            {
                // Runs on success and on failure, so the commands are re-enabled either way.
                // RaiseAllPropertiesChanged re-reads the computed counts after Items changed.
                CanFindEncoder100 = true;
                CanRefreshDiscoveredEncoders = true;
                RaiseAllPropertiesChanged();
            }
        }

        /// <summary>
        /// Command to opens a dialog to let the user Enter an Encoder100 IP Address and attemp to add that to the list.
        /// </summary>
        [WCCommand("FindEncoder100", nameof(CanFindEncoder100))]
        public async Task FindEncoder100()
        {
            try
            {
                // Disable the refresh and find commands while the dialog is open
                CanFindEncoder100 = false;
                CanRefreshDiscoveredEncoders = false;

                var vm = ObjectCreator.CreateAndStart<FindEncoder100DialogViewModel>();

                await InteractionService.ShowContentDialogAsync(vm);

                if (vm.Result == MessageDialogButtons.Affirmative)
                {
                    await AddEncoder100ByIpAddress(vm.IPAddress);
                }
            }
            catch (Exception ex)
            {
                MvxOldLog.TaggedError("IPS", $" {this}.Find: {ex.Message}");
            }
            finally
            {
                CanFindEncoder100 = true;
                CanRefreshDiscoveredEncoders = true;
                RaiseAllPropertiesChanged();
            }
        }



        #endregion

        #region Messenger methods
        #region IPStreamEditMessage Code

        /// <summary>
        /// Called when a IPStreamEditMessage to update values in an EditIPStream instance is published.
        /// </summary>
        /// <param name="obj">The sent item.</param>
        private async void IPStreamEditRequestedAsync(IPStreamEditMessage obj)
        {
            // This handler is async void, so its caller cannot observe an exception.
            // UpdateItemAsync catches and logs everything itself.
            await UpdateItemAsync(obj.Item);
        }

        /// <summary>
        /// Updates a stream in the IPStreamProvider
        /// </summary>
        /// <param name="item">The item to save</param>
        /// <returns>A Task</returns>
        public async Task UpdateItemAsync(IPStreamItem item)
        {
            try
            {
                // Only the provider is updated. The view model already in Items is not replaced.
                await Provider.UpdateStoredIPStreamAsync(item);
            }
            catch (Exception ex)
            {
                MvxOldLog.TaggedError("IPS", $" {this}.UpdateItem: {item.Name} {item.URL} {ex.Message}");
            }
        }
        #endregion

        #region IPStreamRemoveMessage Code

        /// <summary>
        /// Called when a IPStreamRemoveMessage is published.
        /// </summary>
        /// <param name="obj">The sent item.</param>
        private async void IPStreamRemoveRequestedAsync(IPStreamRemoveMessage obj)
        {
            await RemoveIPStreamItemAsync(obj.Item);
        }

        /// <summary>
        /// Removes an item from the list of IPStreams in the IPStreamProvider
        /// </summary>
        /// <param name="item">The item to remove</param>
        /// <returns>A Task</returns>
        public async Task RemoveIPStreamItemAsync(IPStreamItem item)
        {
            try
            {
                // The provider is changed first. If it throws, the list entry stays and the error
                // is only logged.
                await Provider.RemoveStoredIPStreamAsync(item);

                // This matches on the wrapped Item rather than the IPStreamItem instance, so the
                // message may carry a different wrapper of the same stream. When nothing matches,
                // vm is null and Remove returns false without throwing.
                var vm = Items.FirstOrDefault(i => i.Item is IPStreamItem && (i.Item as IPStreamItem).Item == item.Item);

                Items.Remove(vm);
            }
            catch (Exception ex)
            {
                MvxOldLog.TaggedError("IPS", $" {this}.RemoveIPStreamItem: {item.Name} {item.URL} {ex.Message}");
            }

        }

        /// <summary>
        ///  Removes all stored IPStream items from the list in the IPStreamProvider
        /// </summary>
        /// <returns>A Task</returns>
        public async Task RemoveAllIPStreamItems()
        {
            try
            {
                await Provider.RemoveAllStoredIPStreamsAsync();

                // ToList takes a copy because removing from Items while enumerating it would
                // throw. Every item wrapping an IPStreamItem is removed, whatever its group.
                foreach (var item in Items.Where(i => i.Item is IPStreamItem).ToList())
                {
                    Items.Remove(item);
                }
            }
            catch (Exception ex)
            {
                MvxOldLog.TaggedError("IPS", $" {this}.RemoveAllIPStreamItems: {ex.Message}");
            }
        }

        #endregion

        #region Encoder100 Command Code
        /// <summary>
        ///  Add a newEncoder100 to the list of discovered Encoder100 based on it IP Address
        /// </summary>
        /// <param name="ipAddress"></param>
        /// <returns>A Task</returns>
        public async Task<bool> AddEncoder100ByIpAddress(string ipAddress)
        {
            if (await Encoder100Service.FindByIpAddress(ipAddress))
            {
                return true;
            }

            return false;
        }
        #endregion

        #region Encoder100Remove Code                

        /// <summary>
        /// Called when a Encoder100RemoveMessage is published.
        /// </summary>
        /// <param name="obj">The sent item.</param>
        private void Encoder100RemoveRequestedAsync(Encoder100RemovedMessage obj)
        {
            // Runs synchronously despite the name and returns once the item is removed.
            RemoveEncoder100ItemAsync(obj.Item);
        }

        /// <summary>
        /// Removes an Encoder100 from the list of known Encoder100's in the Encoder100Provider
        /// </summary>
        /// <param name="item">The item to remove.</param>
        public void RemoveEncoder100ItemAsync(Encoder100 item)
        {
            try
            {
                // Compares the encoder with ==, so the message must carry the same Encoder100
                // instance unless that type defines its own equality. With no match, vm is null
                // and Remove returns false.
                var vm = Items.FirstOrDefault(i => i.Item is Encoder100Item encItem && encItem.Encoder == item);

                Items.Remove(vm);
            }
            catch (Exception ex)
            {
                MvxOldLog.TaggedError("IPS", $" {this}.RemoveEncoder100Item: {item.Name} {item.URL} {ex.Message}");
            }
        }

        #endregion

        #region Encoder100Discovered Code

        /// <summary>
        /// Called when a Encoder100DiscoveredMessage is published.
        /// </summary>
        /// <param name="obj">The sent item.</param>
        private void Encoder100DicoveredRequestedAsync(Encoder100DiscoveredMessage obj)
        {
            // The provider's return value is passed straight to Factory.Create without being
            // awaited. Appending keeps saved streams at the front of Items.
            Items.Add(Factory.Create(Provider.AddNewDisoveredEncoder100Async(obj.Item)));
        }

        #endregion

        #region EztvChannelDiscovered Code

        /// <summary>
        /// Called when a EztvChannelDiscoveredMessage is published.
        /// </summary>
        /// <param name="obj">The sent item.</param>
        private void EztvChannelDicoveredRequestedAsync(EztvChannelDiscoveredMessage obj)
        {
            Items.Add(Factory.Create(Provider.AddNewDisoveredEztvChannelAsync(obj.Item)));
        }

        #endregion
        #endregion
    }
}
