/*
 * A view model for browsing one USB storage content provider in the media browser. Storage label
 * and sizes come from the provider's channel card when it is a Media4KInputCard. Folder navigation
 * is never done directly: it publishes a NavigateToFolderMessage, and this instance handles that
 * message by asking Context to load the folder only between OnNavigatingTo and OnNavigatingFrom.
 * Create must run before navigation or disposal, because both use Context. Hot-plug messages are
 * filtered to this provider's card and either refresh every binding or return to the root folder.
 */
using Panther.Core.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Panther.Core.Behaviors;
using Panther.Core.Devices.Events;
using Panther.Core.Devices.Playlists.ContentProviders;
using Panther.Core.Extensions;
using Panther.Core.Helpers;
using Panther.Core.Model;
using Panther.Core.Model.Playlists.MediaBrowser;
using Panther.Core.Model.Playlists.MediaBrowser.MediaItemViewModels;
using Panther.Core.Providers;
using Panther.Core.ViewModels.Dialogs.Playlists;
using Panther.Core.ViewModels.Dialogs.Playlists.MediaBrowser.MediaItemViewModels;
using Panther.Core.ViewModels.Dialogs.Playlists.MediaBrowser.MediaProviderViewModels.USBMediaStates;
using MvvmCross.Plugin.Messenger;

namespace Panther.Core.ViewModels.Dialogs.Mediabrowser.MediaProviderViewModels
{
    public class USBMediaProviderViewModel : MediaProviderViewModelBase<USBContentProvider>, IClipboardCopyable
    {
        private FolderItem _currentFolderItem;

        public PauseTokenSource ListDirectoryPauser { get; set; }

        #region Type specific helper properties
        /// <summary>
        /// When the card is not a Media4KInputCard, Label is null and Free and TotalSize fall back
        /// to 0.
        /// </summary>
        public string Label => (Provider?.Channel.Card as Media4KInputCard)?.Storage.USB.Name;
        public long Free => (Provider?.Channel.Card as Media4KInputCard)?.Storage.USB.Free ?? 0;
        public long TotalSize => (Provider?.Channel.Card as Media4KInputCard)?.Storage.USB.Size ?? 0;
        /// <summary>
        /// False both when the drive reports zero size and when the card type has no USB storage.
        /// It gates ReplaceAllItemsOnInternal.
        /// </summary>
        public bool HasStorage => TotalSize != 0;
        #endregion

        #region General helper properties
        public string ProviderName => Provider?.Name;
        public string Path
        {
            get => CurrentFolderItem.Path;
            set { }
        }

        public FolderItem CurrentFolderItem
        {
            // Falls back to Provider.Root until a folder is assigned or after null is assigned, so
            // Provider must already be set when this is read.
            get => _currentFolderItem ?? Provider.Root;
            set
            {
                _currentFolderItem = value;
                RaisePropertyChanged(() => CurrentFolderItem);
                // Path, IsRoot and IsRootEmpty are computed from the current folder, so they are
                // raised here as well.
                RaisePropertyChanged(() => Path);

                RaisePropertyChanged(() => IsRoot);
                RaisePropertyChanged(() => IsRootEmpty);
            }
        }
        /// <summary>
        /// Folders are compared by path string, not by reference, so a separately built FolderItem
        /// for the root still counts as root.
        /// </summary>
        public bool IsRoot => CurrentFolderItem.Path == Provider.Root.Path;
        /// <summary>
        /// Requiring the Loaded state keeps the empty-root state hidden while a load has not yet
        /// filled Items.
        /// </summary>
        public bool IsRootEmpty => Context.USBMediaState == USBMediaState.Loaded && IsRoot && Items.Count == 0;
        public bool IsLoading => Context.USBMediaState == USBMediaState.Loading;
        #endregion

        #region Property Bindings
        private ObservableCollection<IMediaBrowserItemViewModel> _items = new ObservableCollection<IMediaBrowserItemViewModel>();

        public ObservableCollection<IMediaBrowserItemViewModel> Items
        {
            get => _items;
            set
            {
                _items = value;
                RaisePropertyChanged(() => Items);
            }
        }
        private IMediaBrowserItemViewModel _selectedItem = null;

        public IMediaBrowserItemViewModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                _selectedItem = value;
                RaisePropertyChanged(() => SelectedItem);
                // Both copy commands are enabled only with a selection, so their CanExecute values
                // must be re-raised on each change.
                RaisePropertyChanged(() => CanExecuteCopyToClipboard);
                RaisePropertyChanged(() => CanExecuteCopyToInternal);
            }
        }
        #endregion

        public List<Type> DragSupportedItemTypes { get; } = new List<Type>();
        public MediaBrowserItemViewModelFactory Factory { get; } = new MediaBrowserItemViewModelFactory();

        #region Properties

        private bool _isDragStarted = false;

        public bool IsDragStarted
        {
            get => _isDragStarted;
            set
            {
                // Publishes only on real transitions, so setting the same value twice sends no
                // message. The message carries whichever item is selected at that moment.
                if (_isDragStarted != value)
                {
                    Messenger.Publish(new DragStartedChangedMessage(SelectedItem, value));
                }
                _isDragStarted = value;

                RaisePropertyChanged(() => IsDragStarted);
            }
        }

        public USBMediaContext Context { get; set; }
        #endregion

        #region Constructor
        /// <summary>
        /// Does nothing; setup happens in Create.
        /// </summary>
        public USBMediaProviderViewModel()
        {
        }
        #endregion

        #region Messenger subscription tokens
        /// <summary>
        /// The first two tokens live from Create until disposal. The last two exist only while this
        /// view is navigated to.
        /// </summary>
        MvxSubscriptionToken _mediaStorageHotPlugArrivedMessageToken;
        MvxSubscriptionToken _mediaStorageHotPlugRemovedMessageToken;
        MvxSubscriptionToken _navigateToFolderMessageToken;
        MvxSubscriptionToken _mediaStorageHotPlugArrivedRefreshMessageToken;
        #endregion
        public void Create(USBContentProvider provider, PauseTokenSource listDirectoryPauser)
        {
            base.Create(provider);

            ListDirectoryPauser = listDirectoryPauser;
            
            Context = ObjectCreator.Create<USBMediaContext>(new { ViewModel = this, name = ProviderName });
            // Context changes refresh all bindings because IsLoading and IsRootEmpty depend on
            // Context.USBMediaState.
            Context.PropertyChanged += Context_PropertyChanged;
            _mediaStorageHotPlugArrivedMessageToken = Messenger.Subscribe<MediaStorageHotPlugArrivedMessage>(MediaStorageHotPlugArrived);
            _mediaStorageHotPlugRemovedMessageToken = Messenger.Subscribe<MediaStorageHotPlugRemovedMessage>(MediaStorageHotPlugRemoved);
            
            // Without this permission the list stays empty, so no item type can be dragged. With
            // it, only image and video items can be dragged.
            if (Provider.ManagePlaylistsOperatingContext.CanDragFromUSBMediaProvider)
            {
                DragSupportedItemTypes.Add(typeof(ImageMediaBrowserItemViewModel));
                DragSupportedItemTypes.Add(typeof(VideoMediaBrowserItemViewModel));
            }
        }
        private void Context_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.RaiseAllPropertiesChanged();
        }
        protected override void OnDisposeManaged()
        {
            // Assumes Create has run; otherwise Context is null here.
            Context.PropertyChanged -= Context_PropertyChanged;
            
            Messenger?.UnsubscribeGuarded(ref _mediaStorageHotPlugArrivedMessageToken);
            Messenger?.UnsubscribeGuarded(ref _mediaStorageHotPlugRemovedMessageToken);
            
            base.OnDisposeManaged();
        }

        public override void OnNavigatingTo()
        {
            _navigateToFolderMessageToken = Messenger.Subscribe<NavigateToFolderMessage>(NavigateToFolderRequested);
            // This is a second subscription to the arrival message. While visible, an arrival both
            // refreshes bindings (through the Create subscription) and reloads the root.
            _mediaStorageHotPlugArrivedRefreshMessageToken = Messenger.Subscribe<MediaStorageHotPlugArrivedMessage>(MediaStorageHotPlugArrivedRefresh);

            // The load is started without being awaited. Its progress reaches the view through
            // Context state changes.
            Context.LoadItemsAsync(CurrentFolderItem).Forget();
            base.OnNavigatingTo();
        }

        public override void OnNavigatingFrom()
        {
            Messenger?.UnsubscribeGuarded(ref _navigateToFolderMessageToken);
            Messenger?.UnsubscribeGuarded(ref _mediaStorageHotPlugArrivedRefreshMessageToken);
            // Stops any pending load once the view is left, because NavigateToFolderRequested is
            // no longer subscribed.
            Context.CancelAsync().Forget();
            
            base.OnNavigatingFrom();
        }

        private void NavigateToFolderRequested(NavigateToFolderMessage obj)
        {
            // A prefix test on the path decides ownership. With root "/usb", item "/usb/photos" is
            // loaded and "/internal/a" is ignored.
            if (obj.Item.Path.StartsWith(Provider.Root.Path))
            {
                Context.LoadItemsAsync(obj.Item).Forget();
            }
        }

        private void NavigateToFolder(FolderItem folder)
        {
            // Navigation goes through the messenger, so any subscriber also sees the request. This
            // instance loads it only while subscribed in OnNavigatingTo.
            Messenger.Publish(new NavigateToFolderMessage(this, folder));
        }


        private void MediaStorageHotPlugArrived(MediaStorageHotPlugArrivedMessage obj)
        {
            // Messages are broadcast for every card, so events from other channels' cards are
            // dropped by reference comparison.
            if (obj.Card != Provider.Channel.Card)
            {
                return;
            }
            this.RaiseAllPropertiesChanged();
        }

        private void MediaStorageHotPlugRemoved(MediaStorageHotPlugRemovedMessage obj)
        {
            if (obj.Card != Provider.Channel.Card)
            {
                return;
            }
            this.RaiseAllPropertiesChanged();
            // The folder being shown may no longer exist, so the view returns to the root.
            NavigateToFolder(Provider.Root);
        }

        private void MediaStorageHotPlugArrivedRefresh(MediaStorageHotPlugArrivedMessage obj)
        {
            if (obj.Card != Provider.Channel.Card)
            {
                return;
            }
            NavigateToFolder(Provider.Root);
        }

        [WCCommand(nameof(RefreshItems))]
        public void RefreshItems()
        {
            // A refresh reloads the current folder through the same message path as any other
            // navigation.
            NavigateToFolder(CurrentFolderItem);
        }

        [WCCommand(nameof(NavigateUp))]
        public void NavigateUp()
        {
            // A folder with no parent resolves to the root, so going up from the root reloads the
            // root.
            var parent = CurrentFolderItem?.Parent ?? Provider.Root;

            NavigateToFolder(parent);
        }

        #region Copy to clipboard
        [WCCommand(nameof(CopyToClipboard), nameof(CanExecuteCopyToClipboard))]
        public void CopyToClipboard()
        {
            // The clipboard text is the service's CopyID on the first line, followed by the item's
            // own text.
            ClipboardService.SetText( ClipboardService.CopyID + "\n" + ((SelectedItem as IClipboardItemCopyable).CopyToClipboardText() ));
        }

        public bool CanExecuteCopyToClipboard => SelectedItem != null;

        #endregion
        #region Copy to internal
        [WCCommand(nameof(CopyToInternal), nameof(CanExecuteCopyToInternal))]
        public void CopyToInternal()
        {
            var item = SelectedItem.Item as FileSystemItem;
            
            // The report carries the name and path joined by a space. Either part is empty when
            // the selection does not wrap a FileSystemItem.
            UsageReporting.ReportUsage("USBMediaProviderViewModel_CopyToInternal", (item?.Name ?? "") + " " + (item?.Path ?? ""));
            
            // No copy is done here. The message carries this view model and the item, which is
            // null when the selection is not a FileSystemItem.
            Messenger.Publish(new CopyToInternalMessage(this, item));
        }

        public bool CanExecuteCopyToInternal => SelectedItem != null;
        #endregion

        #region Replace all items on internal
        [WCCommand(nameof(ReplaceAllItemsOnInternal), nameof(CanExecuteReplaceAllItemsOnInternal))]
        public void ReplaceAllItemsOnInternal()
        {
            UsageReporting.ReportUsage("USBMediaProviderViewModel_ReplaceAllItemsOnInternal", "");

            // Passes the whole provider rather than a selection, so this command works without any
            // selected item.
            Messenger.Publish(new ReplaceAllItemsOnInternalMessage(this, Provider));
        }
        public bool CanExecuteReplaceAllItemsOnInternal => HasStorage;
        #endregion

    }
}
