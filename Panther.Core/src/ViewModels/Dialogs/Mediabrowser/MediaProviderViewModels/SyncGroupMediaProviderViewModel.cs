/*
 * Lists the synchronized groups stored on a Media4K input card's internal storage and lets the
 * user add, rename, delete one or delete all of them, using dialogs for confirmation and progress.
 * Create must run before anything else: it stores the pauser, builds the Context that does the
 * loading, and subscribes to sync-status and edit messages, which stay live until disposal.
 * Navigating to the view subscribes to remove and folder-navigation messages and starts a load,
 * and navigating away undoes both. Every operation that changes the device stops playback on the
 * card's input connectors and cancels any Context load before calling the device. Afterwards
 * RefreshItems reloads the list either through a tagged message or by resetting the Context.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Devices.Events;
using Panther.Core.Devices.Playlists.ContentProviders;
using Panther.Core.Extensions;
using Panther.Core.Helpers;
using Panther.Core.Model.Playlists.MediaBrowser;
using Panther.Core.Model.Playlists.MediaBrowser.MediaItemViewModels;
using Panther.Core.ViewModels.Dialogs.Playlists;
using Panther.Core.ViewModels.Dialogs.Playlists.MediaBrowser.MediaItemViewModels;
using InternalMediaStates = Panther.Core.ViewModels.Dialogs.Playlists.MediaBrowser.MediaProviderViewModels.InternalMediaStates;
using TaskExtensions = Panther.Core.Extensions.TaskExtensions;

namespace Panther.Core.ViewModels.Dialogs.Mediabrowser.MediaProviderViewModels {
  public class SyncGroupMediaProviderViewModel : MediaProviderViewModelBase<SyncGroupContentProvider> {
    /// <summary>
    /// Supplied through Create and wrapped in a PauseAsyncTask around the delete-all loop and the
    /// rename device call.
    /// </summary>
    private Helpers.PauseTokenSource _listDirectoryPauser;
    private SyncGroupMediaBrowserItemViewModel _selectedItem;
    private bool _isDragStarted;
    /// <summary>
    /// The status and edit tokens are taken in Create and released in OnDisposeManaged; the remove
    /// and navigate tokens are taken in OnNavigatingTo and released in OnNavigatingFrom.
    /// </summary>
    private MvxSubscriptionToken _mediaStorageSyncStatusMessageToken;
    private MvxSubscriptionToken _syncGroupRemoveMessageToken;
    private MvxSubscriptionToken _syncGroupEditMessageToken;
    private MvxSubscriptionToken _navigateToFolderMessageToken;
    private ObservableCollection<IMediaBrowserItemViewModel> _items = new ObservableCollection<IMediaBrowserItemViewModel>();

    public SyncGroupMediaProviderViewModel() {
      // Only sync-group item view models are registered as draggable from this provider.
      this.DragSupportedItemTypes.Add(typeof(SyncGroupMediaBrowserItemViewModel));
    }

    public List<Type> DragSupportedItemTypes { get; } = new List<Type>();

    public Helpers.PauseTokenSource ListDirectoryPauser {
      get {
        return this._listDirectoryPauser;
      }
      set {
        this._listDirectoryPauser = value;
      }
    }

    public long TotalSize {
      get {
        // Falls back to 0 when there is no provider or the card is not a Media4KInputCard, which
        // makes HasStorage false and disables AddSyncGroup.
        return (this.Provider?.Channel.Card as Model.Media4KInputCard)?.Storage.Internal.Size ?? 0L;
      }
    }

    public bool HasStorage {
      get {
        return this.TotalSize != 0L;
      }
    }

    public string ProviderName {
      get {
        return this.Provider?.Name;
      }
    }

    public bool IsRootEmpty {
      get {
        // Stays false while loading, even though Items may still be empty, so an empty-list hint
        // appears only after a completed load.
        return this.Context.InternalMediaState == InternalMediaStates.InternalStorageMediaState.Loaded && Enumerable.Count<IMediaBrowserItemViewModel>((IEnumerable<IMediaBrowserItemViewModel>) this.Items) == 0;
      }
    }

    public string Path {
      get {
        // The setter discards any value, so Path always reads the provider root; RenameItemAsync
        // passes it as the directory holding the group.
        return this.Provider.Root.Path;
      }
      set {
      }
    }

    public bool IsLoading {
      get {
        return this.Context.InternalMediaState == InternalMediaStates.InternalStorageMediaState.Loading;
      }
    }

    public ObservableCollection<IMediaBrowserItemViewModel> Items {
      get {
        return this._items;
      }
      set {
        this._items = value;
        this.RaisePropertyChanged(nameof (Items));
      }
    }

    public SyncGroupMediaBrowserItemViewModel SelectedItem {
      get {
        return this._selectedItem;
      }
      set {
        // The new item refreshes its own group contents before the change is raised; assigning
        // null skips that call.
        this._selectedItem = value;
        this._selectedItem?.UpdateSynchGroupItems(false);
        this.RaisePropertyChanged(nameof (SelectedItem));
      }
    }

    public bool IsDragStarted {
      get {
        return this._isDragStarted;
      }
      set {
        // The message is published only on an actual change and before the field is stored; its
        // sender is the current SelectedItem, not this view model.
        if (this._isDragStarted != value)
          this.Messenger.Publish<DragStartedChangedMessage>(new DragStartedChangedMessage((object) this.SelectedItem, value));
        this._isDragStarted = value;
        this.RaisePropertyChanged(nameof (IsDragStarted));
      }
    }

    public Model.Playlists.MediaBrowser.MediaItemViewModels.MediaBrowserItemViewModelFactory Factory {
      get;
    } = new Model.Playlists.MediaBrowser.MediaItemViewModels.MediaBrowserItemViewModelFactory();

    /// <summary>
    /// Assigned in Create; its state drives IsLoading and IsRootEmpty.
    /// </summary>
    public InternalMediaStates.SyncGroupMediaContext Context { get; set; }

    public void Create(SyncGroupContentProvider provider, Helpers.PauseTokenSource listDirectoryPauser) {
      base.Create(provider);
      this.ListDirectoryPauser = listDirectoryPauser;
      // The anonymous object passes this view model and the provider name to the object creator as
      // construction arguments.
      this.Context = Providers.ObjectCreator.Create<InternalMediaStates.SyncGroupMediaContext>((object) new
      {
        viewModel = this,
        name = this.ProviderName
      });
      this.Context.PropertyChanged += new PropertyChangedEventHandler(this.Context_PropertyChanged);
      this._mediaStorageSyncStatusMessageToken = this.Messenger.Subscribe<Devices.Events.MediaStorageSyncStatusMessage>(new Action<Devices.Events.MediaStorageSyncStatusMessage>(this.OnMediaStorageSyncStatus));
      this._syncGroupEditMessageToken = this.Messenger.Subscribe<SyncGroupEditMessage>(new Action<SyncGroupEditMessage>(this.SyncGroupEditRequestedAsync));
    }

    private void Context_PropertyChanged(object sender, PropertyChangedEventArgs e) {
      // Any Context change re-raises every property, because IsLoading and IsRootEmpty read the
      // Context's state rather than having their own notifications.
      this.RaiseAllPropertiesChanged();
    }

    protected override void OnDisposeManaged() {
      // A new delegate over the same target and method compares equal, so this removes the handler
      // added in Create.
      this.Context.PropertyChanged -= new PropertyChangedEventHandler(this.Context_PropertyChanged);
      this.Messenger?.UnsubscribeGuarded<Devices.Events.MediaStorageSyncStatusMessage>(ref this._mediaStorageSyncStatusMessageToken);
      this.Messenger?.UnsubscribeGuarded<SyncGroupEditMessage>(ref this._syncGroupEditMessageToken);
      base.OnDisposeManaged();
    }

    public override void OnNavigatingTo() {
      this._syncGroupRemoveMessageToken = this.Messenger.Subscribe<SyncGroupRemoveMessage>(new Action<SyncGroupRemoveMessage>(this.SyncGroupRemoveRequestedAsync));
      this._navigateToFolderMessageToken = this.Messenger.Subscribe<NavigateToFolderMessage>(new Action<NavigateToFolderMessage>(this.NavigateToFolderRequested), tag: "SyncGroupMPVM_NavigateToFolderMessage");
      // A fire-and-forget load runs only if the state is not Loaded, so returning to the view
      // keeps an already loaded list.
      if (this.Context.InternalMediaState != InternalMediaStates.InternalStorageMediaState.Loaded)
        _ = this.Context.LoadItemsAsync();
      base.OnNavigatingTo();
    }

    public override void OnNavigatingFrom() {
      this.Messenger?.UnsubscribeGuarded<SyncGroupRemoveMessage>(ref this._syncGroupRemoveMessageToken);
      this.Messenger?.UnsubscribeGuarded<NavigateToFolderMessage>(ref this._navigateToFolderMessageToken);
      // Stops any in-flight load when the view is left; the task is not awaited.
      _ = this.Context.CancelAsync();
      base.OnNavigatingFrom();
    }

    private void NavigateToFolderRequested(NavigateToFolderMessage obj) {
      // Ignores folders outside this provider's root, for example a folder of another provider on
      // the same messenger.
      if (!obj.Item.Path.StartsWith(this.Provider.Root.Path))
        return;
      TaskExtensions.Forget(this.Context.LoadItemsAsync());
    }

    private void NavigateToFolder(FolderItem folder) {
      // While this view model is navigated to, its own subscription carries this tag, so the
      // refresh goes through NavigateToFolderRequested; otherwise the Context is reset directly.
      if (this.Messenger.HasSubscriptionsForTag<NavigateToFolderMessage>("SyncGroupMPVM_NavigateToFolderMessage"))
        this.Messenger.Publish<NavigateToFolderMessage>(new NavigateToFolderMessage(this, folder));
      else
        _ = this.Context.ResetAsync();
    }

    public void RefreshItems() {
      this.NavigateToFolder(this.Provider.Root);
    }

    private void SyncGroupRemoveRequestedAsync(SyncGroupRemoveMessage obj) {
      // Unlike edit requests, remove requests carry no root-path check here.
      TaskExtensions.Forget(this.DeleteItemAsync(obj.Item));
    }

    private async void SyncGroupEditRequestedAsync(SyncGroupEditMessage obj) {
      // Same root-path filter as NavigateToFolderRequested, because this subscription lives from
      // Create until disposal.
      if (!obj.Item.Path.StartsWith(this.Provider.Root.Path))
        return;
      TaskExtensions.Forget(this.RenameItemAsync((Model.Playlists.MediaBrowser.FileSystemItem) obj.Item));
    }

    public bool CanExecuteAddSyncGroup {
      get {
        return this.HasStorage;
      }
    }

    [WCCommand(nameof (AddSyncGroup), "CanExecuteAddSyncGroup")]
    public async Task AddSyncGroup() {
      try {
        AddEditSyncGroupDialogViewModel vm = Providers.ObjectCreator.CreateAndStart<AddEditSyncGroupDialogViewModel>((object) new
        {
          editing = false,
          existingSyncGroupNames = Enumerable.ToList<string>(Enumerable.Select<IMediaBrowserItemViewModel, string>((IEnumerable<IMediaBrowserItemViewModel>) this.Items, (Func<IMediaBrowserItemViewModel, string>) (item => (item.Item as SynchronisedGroupItem).EditableName)))
        });
        await this.InteractionService.ShowContentDialogAsync((MessageDialogViewModel) vm);
        // Only an affirmative result creates the group; the new item becomes selected, and
        // IsRootEmpty is raised because the list may just have gone from zero items to one.
        if (vm.Result == MessageDialogButtons.Affirmative) {
          IMediaBrowserItemViewModel item = await this.AddNewSyncGroupMediaBrowserItem(vm.Name);
          this.SelectedItem = item as SyncGroupMediaBrowserItemViewModel;
          this.RaisePropertyChanged(nameof (IsRootEmpty));
        }
      } catch (Exception ex) {
        // Any failure here is only logged, not shown to the user.
        MvxOldLog.TaggedError("IPS", " " + ToString() + ".AddSyncGroup: " + ex.Message);
      }
    }

    private void OnMediaStorageSyncStatus(Devices.Events.MediaStorageSyncStatusMessage obj) {
      // Only a Completed sync status reloads the list; every other status is ignored.
      if (obj.Status != Model.MediaStorageSyncStatus.Completed)
        return;
      this.RefreshItems();
    }

    private async Task<IMediaBrowserItemViewModel> AddNewSyncGroupMediaBrowserItem(string name) {
      MediaBrowserItemViewModelFactory factory = this.Factory;
      // The group is created on the device first, then wrapped by the factory and appended to the
      // end of Items without a reload.
      SynchronisedGroupItem synchronisedGroupItem = await this.Provider.AddNewSyncGroupAsync(name);
      IMediaBrowserItemViewModel itemViewModel = factory.Create(synchronisedGroupItem);
      this.Items.Add(itemViewModel);
      return itemViewModel;
    }

    [WCCommand("DeleteAllItems", null)]
    public async Task DeleteAllItemsAsync() {
      string title = "Delete all synchronized groups";
      string progressMessage = string.Format("Deleting all synchronized groups on module {0}.", (object) this.Provider.Channel.Card.Slot.Number);
      try {
        DeleteAllItemsDialogViewModel vm = Providers.ObjectCreator.CreateAndStart<DeleteAllItemsDialogViewModel>((object) new
        {
          isPlaying = (this.Provider.Channel.Card as Model.Media4KInputCard).IsPlaying
        });
        vm.Title = title;
        vm.Message = "<Bold>ALL</Bold> synchronized groups will be deleted.";
        vm.ModuleMessage = string.Format("Module {0}", (object) this.Provider.Channel.Card.Slot.Number);
        if ((this.Provider.Channel.Card as Model.Media4KInputCard).IsPlaying)
          vm.ConditionMessage = string.Format("Playback will be stopped for module {0}.", (object) this.Provider.Channel.Card.Slot.Number);
        // Only a Negative result cancels; any other result from the dialog goes ahead with
        // deletion.
        if (await this.InteractionService.ShowContentDialogAsync((MessageDialogViewModel) vm) == MessageDialogButtons.Negative)
          return;
        using (ProgressDialogViewModel progress = Providers.ObjectCreator.CreateAndStart<ProgressDialogViewModel>()) {
          progress.Title = title;
          this.InteractionService.ShowProgressDialog((ProgressDialogViewModel) progress);
          await this.StopAllPlaybackOnModule(progress);
          // Loading is cancelled after playback stops and before the deletes, so no list load runs
          // while groups are being removed.
          await this.Context.CancelAsync();
          progress.Message = progressMessage;
          progress.Status = "Please wait...";
          using (PauseAsyncTask pauseAsyncTask = new PauseAsyncTask(this.ListDirectoryPauser))
            await this.RemoveAllItemsAsync();
        }
        // The Done dialog is not awaited, so the refresh below starts while it is still open.
        this.InteractionService.ShowContentDialogAsync(title, progressMessage + "\n\n\n<Bold>Done</Bold>", MessageDialogOptions.Affirmative, new DialogSettings() { AffirmativeButtonText = "Dismiss" }).Forget();
      } catch (Exception ex) when (ex is Devices.Controllers.StorageOperationFailedException || ex is TimeoutException) {
        this.InteractionService.ShowContentDialogAsync(title, ex.Message, MessageDialogOptions.Affirmative, new DialogSettings() { AffirmativeButtonText = "Dismiss" }).Forget();
      }
      this.RefreshItems();
    }

    private async Task RemoveAllItemsAsync() {
      // Items are re-read from the device rather than taken from Items, so groups not yet shown
      // locally are deleted too, read whole first (each delete moves the later items up a page).
      // Each delete is awaited in turn.
      foreach (FileSystemItem current in await this.Provider.LoadItems<FileSystemItem>(this.Provider.Root, ItemTypes.SyncList).ToListAsync()) {
        // Each path is deleted through the device state with the card and the provider path.
        await this.DeviceManagerService.DeviceContext.State.AvipDeleteItemAsync(this.Provider.Channel.Card as Model.Media4KInputCard, this.Provider.ProviderPath, current.Path);
      }
    }

    private async Task StopAllPlaybackOnModule(ProgressDialogViewModel progress) {
      // Connectors that are not Media4KInputConnector are skipped, and so are channels whose
      // active queue is already Idle.
      foreach (Model.Connector connector in this.Provider.Channel.Card.GetConnectors()) {
        Model.Media4KInputConnector channel = connector as Model.Media4KInputConnector;
        if (channel != null) {
          progress.Message = "Stopping playback on " + channel.FullName + ".";
          progress.Status = "Please wait...";
          if (channel.ActiveQueue.Status != Model.Playlists.PlayerStatus.Idle) {
            // The waiter is created before the stop command so that an Idle status message sent
            // while the stop is running is not missed; it matches only this channel.
            using (WaitForEvent<Devices.Events.MediaPlayerStatusUpdateMessage> wpsu = new WaitForEvent<Devices.Events.MediaPlayerStatusUpdateMessage>(this.Messenger, (Func<Devices.Events.MediaPlayerStatusUpdateMessage, bool>) (e => e.Channel == channel && e.Status == "Idle"))) {
              await this.DeviceManagerService.DeviceContext.State.ActiveQueueStopAsync(channel);
              // Waits up to the storage controller's ShortOperationTimeout, with a message that
              // names the channel; a TimeoutException from here is handled by the callers' catch
              // filters.
              await wpsu.WaitAsync().TimeoutAsync<Devices.Events.MediaPlayerStatusUpdateMessage>(this.DeviceManagerService.DeviceContext.Device.Controllers.Get<Devices.Controllers.IMediaStorageController>().ShortOperationTimeout, new CancellationToken(), "Timed out waiting for " + channel.FullName + " player to stop.");
            }
          }
        }
      }
    }

    private async Task DeleteItemAsync(SynchronisedGroupItem item) {
      string title = "Remove synchronized group";
      try {
        // The warning appears only while the card is playing, but StopAllPlaybackOnModule still
        // runs below, where idle channels are skipped.
        if ((this.Provider.Channel.Card as Model.Media4KInputCard).IsPlaying) {
          if (await this.InteractionService.ShowContentDialogAsync(Panther.Core.Resources.LocalStrings.SyncGroup_Remove_Warning_Header, string.Format(Panther.Core.Resources.LocalStrings.SyncGroup_Remove_Warning, (object) item.EditableName), MessageDialogOptions.DestructiveAffirmativeAndNegative, new DialogSettings()
          {
            AffirmativeButtonText = "Stop playback and remove item"
          }) == MessageDialogButtons.Negative)
            return;
        }
        using (ProgressDialogViewModel progress = Providers.ObjectCreator.CreateAndStart<ProgressDialogViewModel>()) {
          progress.Title = title;
          this.InteractionService.ShowProgressDialog(progress);
          await this.StopAllPlaybackOnModule(progress);
          await this.Context.CancelAsync();
          progress.Message = string.Format("Removing synchronized group on module {0}.", (object) this.Provider.Channel.Card.Slot.Number);
          progress.Status = "Please wait...";
          // Unlike delete-all, this single delete is not wrapped in the list-directory pauser.
          await this.DeviceManagerService.DeviceContext.State.AvipDeleteItemAsync(this.Provider.Channel.Card as Model.Media4KInputCard, this.Provider.ProviderPath, item.Path);
        }
      } catch (Exception ex) when (ex is Devices.Controllers.StorageOperationFailedException || ex is TimeoutException) {
        this.InteractionService.ShowContentDialogAsync(title, ex.Message, MessageDialogOptions.Affirmative, new DialogSettings() { AffirmativeButtonText = "Dismiss" }).Forget();
      }
      // Refresh and the settings pull also run after a handled failure, but not when the user
      // declines the warning.
      this.RefreshItems();
      await this.DeviceManagerService.DeviceContext.State.PullAvipCardInternalStorageSettingsAsync(this.Provider.Channel.Card as Model.Media4KInputCard);
    }

    /// <summary>
    /// The loop repeats only when a storage-operation or timeout failure is caught. It ends on a
    /// declined playback warning, after an edit dialog that is not affirmative, or after a
    /// successful rename. Each retry prefills the dialog with the editable name captured before the
    /// first attempt.
    /// </summary>
    public async Task RenameItemAsync(Model.Playlists.MediaBrowser.FileSystemItem item) {
      string title = "Edit synchronized group";
      string originalName = item.Name;
      string lastName = item.EditableName;
      while (true) {
        try {
          if ((this.Provider.Channel.Card as Model.Media4KInputCard).IsPlaying) {
            // Playback is stopped before the edit dialog opens, so it stays stopped even if the
            // user then cancels the edit.
            if (await this.InteractionService.ShowContentDialogAsync("Stop playback and edit item", string.Format("Playback will be stopped on both channels for module {0}.", (object) this.Provider.Channel.Card.Slot.Number), MessageDialogOptions.DestructiveAffirmativeAndNegative, new DialogSettings()
            {
              AffirmativeButtonText = "Stop playback and edit item"
            }) == MessageDialogButtons.Negative)
              break;
            using (ProgressDialogViewModel progress = Providers.ObjectCreator.CreateAndStart<ProgressDialogViewModel>()) {
              progress.Title = title;
              this.InteractionService.ShowProgressDialog(progress);
              await this.StopAllPlaybackOnModule(progress);
            }
          }
          AddEditSyncGroupDialogViewModel syncGroupDialogViewModel = Providers.ObjectCreator.CreateAndStart<AddEditSyncGroupDialogViewModel>((object) new
          {
            editing = true,
            existingSyncGroupNames = Enumerable.ToList<string>(Enumerable.Select<IMediaBrowserItemViewModel, string>((IEnumerable<IMediaBrowserItemViewModel>) this.Items, (Func<IMediaBrowserItemViewModel, string>) (i => (i.Item as SynchronisedGroupItem).EditableName)))
          });
          syncGroupDialogViewModel.Name = lastName;
          AddEditSyncGroupDialogViewModel vm = syncGroupDialogViewModel;
          await this.InteractionService.ShowContentDialogAsync((MessageDialogViewModel) vm);
          if (vm.Result == MessageDialogButtons.Affirmative) {
            // The item is updated before the device call; that call sends originalName and the
            // Name read afterwards as the old and new names.
            item.EditableName = vm.Name;
            using (ProgressDialogViewModel progress = Providers.ObjectCreator.CreateAndStart<ProgressDialogViewModel>()) {
              progress.Title = title;
              this.InteractionService.ShowProgressDialog((ProgressDialogViewModel) progress);
              progress.Message = string.Format("Renaming synchronized group on module {0}.", (object) this.Provider.Channel.Card.Slot.Number);
              progress.Status = "Please wait...";
              using (PauseAsyncTask pauseAsyncTask = new PauseAsyncTask(this.ListDirectoryPauser))
                await this.DeviceManagerService.DeviceContext.State.AvipRenameItemAsync(this.Provider.Channel.Card as Model.Media4KInputCard, this.Provider.ProviderPath, this.Path, originalName, item.Name);
            }
          }
          break;
        } catch (Exception ex) when (ex is Devices.Controllers.StorageOperationFailedException || ex is TimeoutException) {
          // Undoes the local name change after a failed rename, before the error is shown and the
          // loop retries.
          item.Name = originalName;
          await this.InteractionService.ShowContentDialogAsync(title, ex.Message, MessageDialogOptions.Affirmative, new DialogSettings() { AffirmativeButtonText = "Dismiss" });
        }
      }
    }
  }
}
