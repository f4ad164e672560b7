/*
 * Backs a dialog for managing the playlists of one channel on a media input card, with module
 * status, update progress and reboot or restart actions. Create must run before Start, because
 * Start reads the Channel and Context that Create sets up; Create also settles which connector to
 * use before it builds the media browser and the active queue. Start hooks the device's automatic
 * logout and starts the child view models only if the card is ready or syncing. It then subscribes
 * to messenger messages for drag state, module status, update transfer progress and completion,
 * and detail requests. Status messages for other cards are ignored. OnNavigatingFrom undoes all of
 * this and disposes the children.
 */
using MvvmCross.Plugin.Messenger;
using Panther.Core.Contexts;
using Panther.Core.Devices;
using Panther.Core.Devices.Events;
using Panther.Core.Model;
using Panther.Core.Model.Playlists;
using Panther.Core.Providers;
using Panther.Core.Services;
using Panther.Core.ViewModels.Dialogs.Playlists;
using Panther.Core.ViewModels.Dialogs.Playlists.ManagePlaylistsOperatingStates;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Panther.Core.ViewModels.Dialogs
{
    public class ManagePlaylistsDialogViewModel : MessageDialogViewModel
    {
        /// <summary>
        /// Status text bound by the view, built from the card status plus "...", and during updates
        /// also the percentage, e.g. "UPDATING...42%".
        /// </summary>
        private string _moduleStatus;
        /// <summary>
        /// Last result from a transfer-finished message for this card; ModuleUpdateFailed combines
        /// it with the card status.
        /// </summary>
        private UpdateTransferResult _updateTransferResult;

        /// <summary>
        /// Detail panel flags: StartComponents copies them from Context, and the show-details
        /// messages switch them on.
        /// </summary>
        private bool _showPlaylistDetails = false;
        private bool _showSyncGroupDetails = false;

        /// <summary>
        /// Tokens are kept so that OnNavigatingFrom can unsubscribe; UnsubscribeGuarded takes each
        /// one by ref.
        /// </summary>
        private MvxSubscriptionToken _isDragStartedChangedMessageToken;
        private MvxSubscriptionToken _moduleStatusUpdateMessageToken;
        private MvxSubscriptionToken _moduleUpdateTransferProgressMessageToken;
        private MvxSubscriptionToken _moduleUpdateTransferFinishedMessageToken;
        private MvxSubscriptionToken _playlistShowDetailsMessageToken;
        private MvxSubscriptionToken _syncGroupShowDetailsMessageToken;

        private bool _isDragStarted;

        /// <summary>
        /// Can be replaced by the card's first connector in UpdateMediaPlayerOperatingMode, so it
        /// is not always the connector passed to Create.
        /// </summary>
        public Media4KInputConnector Channel { get; private set; }
        public MediaBrowserViewModel MediaBrowser { get; private set; }
        public ActiveQueueViewModel ActiveQueueViewModel { get; private set; }
        public ObservableCollection<IActiveQueueItem> Items { get; } = new ObservableCollection<IActiveQueueItem>();
        public ManagePlaylistsOperatingContext Context { get; set; }

        /// <summary>
        /// Card-derived properties have no backing field, so OnModuleStatusChanged must raise their
        /// change notifications by hand when the card reports a new status.
        /// </summary>
        public string StatusMessage
        {
            get { return Channel.Card.StatusMessage; }
        }

        public string ModuleStatus
        {
            get { return _moduleStatus; }
            set
            {
                _moduleStatus = value;
                RaisePropertyChanged(() => ModuleStatus);
            }
        }

        public UpdateTransferResult UpdateTransferResult
        {
            get { return _updateTransferResult; }
            set
            {
                _updateTransferResult = value;
                RaisePropertyChanged(() => UpdateTransferResult);
            }
        }

        public string ModuleUpdateFailedMessage
        {
            // Yields the enum value's name after "Reason: ", e.g. "Reason: " followed by a failure
            // result.
            get { return $"Reason: {UpdateTransferResult}"; }
        }

        public bool ModuleHasError
        {
            get { return Channel.Card.ModuleHasError; }
        }

        public bool IsModuleReady
        {
            get { return Channel.Card.IsModuleReady; }
        }

        public bool IsModuleSyncing
        {
            get { return Channel.Card.IsModuleSyncing; }
        }

        public bool ModuleUpdateFailed
        {
            // Failure shows only while the card reports UPDATEFAILED and the last transfer result
            // is not UpdateComplete, so a finished transfer hides it even if the card status still
            // reads UPDATEFAILED.
            get { return Channel.Card.Status == Panther.Core.Model.ModuleStatus.UPDATEFAILED && UpdateTransferResult != UpdateTransferResult.UpdateComplete; }
        }

        public bool ShowPlaylistDetails
        {
            get { return _showPlaylistDetails; }
            set
            {
                _showPlaylistDetails = value;
                RaisePropertyChanged(nameof(ShowPlaylistDetails));
            }
        }

        public bool ShowSyncGroupDetails
        {
            get { return _showSyncGroupDetails; }
            set
            {
                _showSyncGroupDetails = value;
                RaisePropertyChanged(nameof(ShowSyncGroupDetails));
            }
        }

        public bool IsSyncGroupEditorVisible
        {
            get { return Context.IsSyncGroupEditorVisible; }
        }

        /// <summary>
        /// Order matters here. Context is created with this dialog and then supplies the title.
        /// UpdateMediaPlayerOperatingMode needs Context's state and must run before the children
        /// are built, so that they receive the final Channel. The ?? keeps existing children if
        /// Create runs again.
        /// </summary>
        public void Create(Media4KInputConnector channel)
        {
            Channel = channel;

            ShowHelp = true;
            HelpPagePath = ProductService.Product.VisitHelpMedia4KInputModule;

            Context = ObjectCreator.Create<ManagePlaylistsOperatingContext>(this);
            Title = Context.DialogTitle;
            ButtonOptions = MessageDialogOptions.Negative;

            UpdateMediaPlayerOperatingMode();

            MediaBrowser = MediaBrowser ?? ObjectCreator.Create<MediaBrowserViewModel>(Channel, Context);
            ActiveQueueViewModel = ActiveQueueViewModel ?? ObjectCreator.Create<ActiveQueueViewModel>(Channel, Context);
        }

        /// <summary>
        /// Subscriptions are made only after StartComponents has been awaited, so module messages
        /// arrive once the children are started or have been skipped.
        /// </summary>
        public override async void Start()
        {
            base.Start();

#pragma warning disable CA2000 // Dispose objects before losing scope -- We don't need to dispose
            // The same handler is removed in OnNavigatingFrom.
            DeviceManagerService.DeviceContext.Device.AutomaticLogoutDetected += Device_AutomaticLogoutDetected;
#pragma warning restore CA2000 // Dispose objects before losing scope

            await StartComponents();

            ModuleStatus = $"{Channel.Card.Status}...";
            _isDragStartedChangedMessageToken = Messenger.Subscribe<DragStartedChangedMessage>(OnDragStartedChanged);
            _moduleStatusUpdateMessageToken = Messenger.Subscribe<ModuleStatusUpdateMessage>(OnModuleStatusChanged);
            _moduleUpdateTransferProgressMessageToken = Messenger.Subscribe<ModuleUpdateTransferProgressMessage>(OnModuleUpdateTransferProgressChanged);
            _moduleUpdateTransferFinishedMessageToken = Messenger.Subscribe<ModuleUpdateTransferFinishedMessage>(OnModuleUpdateTransferFinishedChanged);
            _playlistShowDetailsMessageToken = Messenger.Subscribe<Playlists.MediaBrowser.MediaItemViewModels.PlaylistShowDetailsMessage>(OnPlaylistShowDetails);
            _syncGroupShowDetailsMessageToken = Messenger.Subscribe<Playlists.MediaBrowser.MediaItemViewModels.SyncGroupShowDetailsMessage>(OnSyncGroupShowDetails);
        }

        /// <summary>
        /// An automatic logout closes the dialog through the negative path, which also reports
        /// close usage.
        /// </summary>
        private void Device_AutomaticLogoutDetected(object sender, EventArgs e)
        {
            NegativeAsync();
        }

        /// <summary>
        /// Children start only when the card is READY or SYNCING. In any other state they stay idle
        /// until a status message reports READY. A repeated MediaBrowser.Start does nothing,
        /// because of its _started flag.
        /// </summary>
        private async Task StartComponents()
        {
            if (Channel.Card.Status == Panther.Core.Model.ModuleStatus.READY || Channel.Card.Status == Panther.Core.Model.ModuleStatus.SYNCING)
            {
                ShowPlaylistDetails = Context.ShowPlaylistDetails;
                ShowSyncGroupDetails = Context.ShowSyncGroupDetails;

                MediaBrowser.Start();
                ActiveQueueViewModel.Start();

                // Refreshes every binding, including the card-derived properties and
                // IsSyncGroupEditorVisible.
                RaiseAllPropertiesChanged();
            }
        }
        #region Media Player Operating States

        /// <summary>
        /// In the synchronised state, a channel whose Number is not 1 is swapped for the first
        /// connector that the card returns. For example, a dialog opened on channel 2 then manages
        /// that first connector.
        /// </summary>
        private void UpdateMediaPlayerOperatingMode()
        {
            if (Context.ManagePlaylistsOperatingState == ManagePlaylistsOperatingState.Synchronised &&
                Channel.Number != 1)
            {
                Channel = Channel.Card.GetConnectors().FirstOrDefault() as Media4KInputConnector;
            }
        }
        #endregion

        #region  IsDragStarted

        /// <summary>
        /// Drop targets are shown only while a drag is in progress, the queue supports the sender's
        /// type, and the queue can take inserts. When the drag ends, they are hidden.
        /// </summary>
        private void OnDragStartedChanged(DragStartedChangedMessage obj)
        {
            ActiveQueueViewModel.ShowDropTagets = obj.IsDragStarted && ActiveQueueViewModel.CanSupportDrop(obj.Sender.GetType()) && ActiveQueueViewModel.CanInsertItems;
            IsDragStarted = obj.IsDragStarted;
        }

        public bool IsDragStarted
        {
            get { return _isDragStarted; }
            set
            {
                _isDragStarted = value;
                RaisePropertyChanged(() => IsDragStarted);
            }
        }

        #endregion

        /// <summary>
        /// Re-raises every card-derived property and refreshes ModuleStatus on each status change
        /// for this card.
        /// </summary>
        private async void OnModuleStatusChanged(ModuleStatusUpdateMessage obj)
        {
            if (obj.Card != Channel.Card)
            {
                return;
            }

            RaisePropertyChanged(() => IsModuleReady);
            RaisePropertyChanged(() => IsModuleSyncing);
            RaisePropertyChanged(() => ModuleHasError);
            RaisePropertyChanged(() => ModuleUpdateFailed);
            RaisePropertyChanged(() => StatusMessage);
            ModuleStatus = $"{Channel.Card.Status}...";

            // Starting the components again on READY lets a dialog opened while the module was
            // busy or updating fill in once the module comes up.
            if (obj.NewStatus != Panther.Core.Model.ModuleStatus.BUSY && obj.NewStatus == Panther.Core.Model.ModuleStatus.READY)
            {
                await StartComponents();
            }
        }

        /// <summary>
        /// A percentage is shown only while the card is UPDATING; progress messages in other states
        /// leave ModuleStatus unchanged.
        /// </summary>
        private void OnModuleUpdateTransferProgressChanged(ModuleUpdateTransferProgressMessage obj)
        {
            if (obj.Card != Channel.Card)
            {
                return;
            }

            if (Channel.Card.Status == Panther.Core.Model.ModuleStatus.UPDATING)
            {
                ModuleStatus = $"{Channel.Card.Status}...{obj.PercentComplete}%";
            }
        }

        /// <summary>
        /// Stores the result and re-raises both failure properties that depend on it.
        /// </summary>
        private void OnModuleUpdateTransferFinishedChanged(ModuleUpdateTransferFinishedMessage obj)
        {
            if (obj.Card != Channel.Card)
            {
                return;
            }

            UpdateTransferResult = obj.UpdateTransferResult;
            RaisePropertyChanged(() => ModuleUpdateFailed);
            RaisePropertyChanged(() => ModuleUpdateFailedMessage);
        }

        private void OnPlaylistShowDetails(Playlists.MediaBrowser.MediaItemViewModels.PlaylistShowDetailsMessage obj)
        {
            ShowPlaylistDetails = true;
        }

        private void OnSyncGroupShowDetails(Playlists.MediaBrowser.MediaItemViewModels.SyncGroupShowDetailsMessage obj)
        {
            ShowSyncGroupDetails = true;
        }

        #region Disposing

        /// <summary>
        /// Unsubscribing comes first, because the drag handler uses ActiveQueueViewModel, which is
        /// nulled below. MediaBrowser gets NavigatingFrom before Dispose so that its providers are
        /// cleared and disposed.
        /// </summary>
        protected override void OnNavigatingFrom()
        {
            Messenger?.UnsubscribeGuarded(ref _isDragStartedChangedMessageToken);
            Messenger?.UnsubscribeGuarded(ref _moduleStatusUpdateMessageToken);
            Messenger?.UnsubscribeGuarded(ref _moduleUpdateTransferProgressMessageToken);
            Messenger?.UnsubscribeGuarded(ref _moduleUpdateTransferFinishedMessageToken);
            Messenger?.UnsubscribeGuarded(ref _playlistShowDetailsMessageToken);
            Messenger?.UnsubscribeGuarded(ref _syncGroupShowDetailsMessageToken);
            DeviceManagerService.DeviceContext.Device.AutomaticLogoutDetected -= Device_AutomaticLogoutDetected;
            ActiveQueueViewModel?.Dispose();
            ActiveQueueViewModel = null;
            MediaBrowser?.NavigatingFrom();
            MediaBrowser?.Dispose();
            MediaBrowser = null;
            base.OnNavigatingFrom();
        }
        #endregion

        #region Buttons

        public override string NegativeButtonText
        {
            get { return "Close"; }
        }

        /// <summary>
        /// Reports the close with the channel's full name, or an empty string when it has none.
        /// </summary>
        protected override Task OnNegativeAsync()
        {
            UsageReporting.ReportUsage(
               "ManagePlaylistDialog_Close",
               Channel.FullName ?? ""
            );
            return base.OnNegativeAsync();
        }

        /// <summary>
        /// Reports the action, then asks the device to reboot this channel's card. The dialog stays
        /// open, and later states reach it through module status messages.
        /// </summary>
        [WCCommand("RebootModule")]
        public async Task RebootModule()
        {
            UsageReporting.ReportUsage(
               "ManagePlaylistDialog_RebootModule",
               Channel.FullName ?? ""
            );
            await DeviceManagerService.DeviceContext.State.RebootModuleAsync(Channel.Card);
        }

        /// <summary>
        /// Reports the action, restarts the whole unit, and then closes the dialog.
        /// </summary>
        [WCCommand("RestartDevice")]
        public async Task RestartDevice()
        {
            UsageReporting.ReportUsage(
               "ManagePlaylistDialog_RestartDevice",
               Channel.FullName ?? ""
            );
            await DeviceManagerService.DeviceContext.State.RestartUnitAsync();
            NegativeAsync();
        }

        #endregion
    }
}
