/*
 * Builds the list of media sources for the playlist dialog and tracks which one is selected.
 * Create stores the channel and context. Start runs only once: it builds content providers, wraps
 * each in a provider view model, and selects the first one. The card's operating mode decides
 * whether IP streams or sync groups are listed. Setting SelectedItem also records the item as the
 * selected playlist or sync group when it has that type, and moves page navigation from the old
 * item to the new. OnNavigatingFrom clears the selection and disposes every provider.
 */
using MvvmCross;
using Panther.Core.Contexts;
using Panther.Core.Devices.Playlists.ContentProviders;
using Panther.Core.Helpers;
using Panther.Core.Model;
using Panther.Core.Providers;
using Panther.Core.ViewModels.Dialogs.Mediabrowser.MediaProviderViewModels;
using Panther.Core.ViewModels.Dialogs.Playlists.ManagePlaylistsOperatingStates;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Panther.Core.Services;
using Panther.Core.Devices;

namespace Panther.Core.ViewModels.Dialogs
{
    public class MediaBrowserViewModel : BasePageViewModel
    {
        private ObservableCollection<IMediaProviderViewModel> _providersViewModels = new ObservableCollection<IMediaProviderViewModel>();
        private IMediaProviderViewModel _selectedItem;
        /// <summary>
        /// These keep the last selection of each type. Their setters ignore other types, so
        /// selecting the USB provider leaves the previous playlist selection in place.
        /// </summary>
        private IMediaProviderViewModel _selectedPlaylist;
        private IMediaProviderViewModel _selectedSyncGroup;
        /// <summary>
        /// Serialises concurrent SelectedItem sets, so that the navigation calls of one swap do not
        /// interleave with another.
        /// </summary>
        private object _locker = new object();

        /// <summary>
        /// Guards Start against a second run, which would add duplicate providers.
        /// </summary>
        private bool _started;

        /// <summary>
        /// One pauser is shared by the USB, internal storage and sync group provider view models.
        /// </summary>
        private PauseTokenSource _listDirectoryPauser = new PauseTokenSource();

        public Media4KInputConnector Channel { get; private set; }
        public ManagePlaylistsOperatingContext Context { get; private set; }
        public ObservableCollection<IMediaProviderViewModel> ProvidersViewModels
        {
            get { return _providersViewModels; }
            set
            {
                _providersViewModels = value;
                RaisePropertyChanged(() => ProvidersViewModels);
            }
        }

        /// <summary>
        /// The old item gets NavigatingFrom before the new one gets NavigatingTo. Setting null only
        /// navigates away, because the typed setters below ignore null.
        /// </summary>
        public IMediaProviderViewModel SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                lock (_locker)
                {
                    var oldItem = _selectedItem as IMvxPageViewModel;
                    _selectedItem = value;
                    SelectedPlaylist = value;
                    SelectedSyncGroup = value;

                    oldItem?.NavigatingFrom();
                    (value as IMvxPageViewModel)?.NavigatingTo();
                }
                RaisePropertyChanged(() => SelectedItem);
            }
        }

        public IMediaProviderViewModel SelectedPlaylist
        {
            get { return _selectedPlaylist; }
            set
            {
                // Null and other provider types fail the `is` test, so they leave the current
                // playlist selection unchanged.
                if (value is PlaylistsMediaProviderViewModel)
                {
                    _selectedPlaylist = value;
                    RaisePropertyChanged(nameof(SelectedPlaylist));
                    RaisePropertyChanged(nameof(IsPlaylistSelected));
                }
            }
        }

        public IMediaProviderViewModel SelectedSyncGroup
        {
            get { return _selectedSyncGroup; }
            set
            {
                if (value is SyncGroupMediaProviderViewModel)
                {
                    _selectedSyncGroup = value;
                    RaisePropertyChanged(nameof(SelectedSyncGroup));
                    RaisePropertyChanged(nameof(IsSyncGroupSelected));
                }
            }
        }

        /// <summary>
        /// True only when a playlist provider has been chosen and that provider has its own
        /// selected item. The cast holds because the setter admits only that type.
        /// </summary>
        public bool IsPlaylistSelected
        {
            get
            {
                return SelectedPlaylist != null && ((PlaylistsMediaProviderViewModel)SelectedPlaylist).SelectedItem != null;
            }
        }

        public bool IsSyncGroupSelected
        {
            get
            {
                return SelectedSyncGroup != null && ((SyncGroupMediaProviderViewModel)SelectedSyncGroup).SelectedItem != null;
            }
        }

        public MediaBrowserViewModel()
        {

        }

        public void Create(Media4KInputConnector channel, ManagePlaylistsOperatingContext managePlaylistsOperatingContext)
        {
            Channel = channel;
            Context = managePlaylistsOperatingContext;
        }

        /// <summary>
        /// Providers are listed in this order: USB, internal storage, then IP streams or sync
        /// groups, then playlists. First() therefore selects the USB provider.
        /// </summary>
        public override void Start()
        {
            if (!_started)
            {
                var usbContentProvider = ObjectCreator.Create<USBContentProvider>(DeviceManagerService.DeviceContext, Channel, Context);
                var ipStreamContentProvider = ObjectCreator.Create<IPStreamContentProvider>(DeviceManagerService.DeviceContext, Channel, Encoder100Service, Channel.Configuration, EztvServerService);
                var internalContentProvider = ObjectCreator.Create<InternalContentProvider>(DeviceManagerService.DeviceContext, Channel, Context);
                var playlistsContentProvider = ObjectCreator.Create<PlaylistsContentProvider>(DeviceManagerService.DeviceContext, Channel, Channel.Configuration);
                var syncGroupContentProvider = ObjectCreator.Create<SyncGroupContentProvider>(DeviceManagerService.DeviceContext, Channel, Context);

                ProvidersViewModels.Add(ObjectCreator.CreateAndStart<USBMediaProviderViewModel>(usbContentProvider, _listDirectoryPauser));
                ProvidersViewModels.Add(ObjectCreator.CreateAndStart<InternalStorageMediaProviderViewModel>(internalContentProvider, _listDirectoryPauser));
                // Standard mode lists IP streams; every other mode lists the sync group provider.
                if (((Media4KInputCard)Channel.Card).OperatingMode == MediaInputCardOperatingMode.Standard)
                {
                    ProvidersViewModels.Add(ObjectCreator.CreateAndStart<IPStreamsMediaProviderViewModel>(ipStreamContentProvider, true));
                }
                else
                {
                    ProvidersViewModels.Add(ObjectCreator.CreateAndStart<SyncGroupMediaProviderViewModel>(syncGroupContentProvider, _listDirectoryPauser));
                }
                ProvidersViewModels.Add(ObjectCreator.CreateAndStart<PlaylistsMediaProviderViewModel>(playlistsContentProvider));

                SelectedItem = ProvidersViewModels.First();

                _started = true;
            }

        }

        /// <summary>
        /// Clearing SelectedItem first sends NavigatingFrom to the current provider before the
        /// providers are disposed and the list is emptied.
        /// </summary>
        protected override void OnNavigatingFrom()
        {
            SelectedItem = null;
            (SelectedPlaylist as PlaylistsMediaProviderViewModel)?.Dispose();
            (SelectedSyncGroup as SyncGroupMediaProviderViewModel)?.Dispose();
            SelectedPlaylist = null;
            SelectedSyncGroup = null;

            foreach (IMediaProviderViewModel item in ProvidersViewModels)
            {
                (item as IDisposable)?.Dispose();
            }
            ProvidersViewModels?.Clear();
            base.OnNavigatingFrom();
        }
    }
}
