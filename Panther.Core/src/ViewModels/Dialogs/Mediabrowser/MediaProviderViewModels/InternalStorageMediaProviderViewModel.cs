/*
 * Browses and edits the internal drive of a Media4KInputCard module. The listing lives in an
 * InternalStorageMediaContext, and this view model turns the context's state and items into
 * bindable properties. Create must run before anything else, because it sets the provider and the
 * context that every other member reads. Copy, move, delete, new folder, rename, delete all and
 * replace all share one flow: confirm (with a playback warning when the card is playing), show a
 * progress dialog, stop playback on the module, cancel or pause listing, and call the device state
 * operation. A storage failure or timeout is shown in a dialog, and then the listing is refreshed
 * through NavigateToFolder.
 */
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Panther.Core.Behaviors;
using Panther.Core.Devices.Controllers;
using Panther.Core.Devices.Events;
using Panther.Core.Devices.Playlists.ContentProviders;
using Panther.Core.Extensions;
using Panther.Core.Helpers;
using Panther.Core.Model;
using Panther.Core.Model.Playlists.MediaBrowser;
using Panther.Core.Model.Playlists.MediaBrowser.MediaItemViewModels;
using Panther.Core.Providers;
using Panther.Core.Services;
using Panther.Core.Stores.IO;
using Panther.Core.ViewModels.Dialogs.Playlists;
using Panther.Core.ViewModels.Dialogs.Playlists.MediaBrowser.MediaItemViewModels;
using Panther.Core.ViewModels.Dialogs.Playlists.MediaBrowser.MediaProviderViewModels.InternalMediaStates;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;


namespace Panther.Core.ViewModels.Dialogs.Mediabrowser.MediaProviderViewModels
{
    /// <summary>
    /// Cut and paste use the system clipboard as text: the first line is a copy or cut ID and each
    /// later line is a source path.
    /// </summary>
    public class InternalStorageMediaProviderViewModel : MediaProviderViewModelBase<InternalContentProvider>, IClipboardCutable, IClipboardPastable
    {
        private ObservableCollection<IMediaBrowserItemViewModel> _items = new ObservableCollection<IMediaBrowserItemViewModel>();
        private FolderItem _currentFolderItem;
        private IMediaBrowserItemViewModel _selectedItem;
        private bool _isDragStarted;
        /// <summary>
        /// Subscribed in Create and released in OnDisposeManaged, together with the next two
        /// tokens, so these messages are handled for the whole lifetime of the instance.
        /// </summary>
        private MvxSubscriptionToken _requestCopyToInternalMessageToken;
        private MvxSubscriptionToken _replaceAllItemsOnInternalMessageToken;
        private MvxSubscriptionToken _mediaStorageSyncStatusMessageToken;
        /// <summary>
        /// This token and the three after it exist only while the view is shown: they are set in
        /// OnNavigatingTo and released in OnNavigatingFrom.
        /// </summary>
        private MvxSubscriptionToken _navigateToFolderMessageToken;
        private MvxSubscriptionToken _clipboardSetmMessageToken;
        private MvxSubscriptionToken _requestDeleteItemMessageToken;
        private MvxSubscriptionToken _requestRenameItemMessageToken;


        /// <summary>
        /// Set by Create and wrapped in a PauseAsyncTask around the device calls for copy, rename,
        /// delete all and replace all.
        /// </summary>
        public PauseTokenSource ListDirectoryPauser { get; set; }

        /// <summary>
        /// The constructor fills this with the image and video item view model types.
        /// </summary>
        public List<Type> DragSupportedItemTypes { get; } = new List<Type>();

        public MediaBrowserItemViewModelFactory Factory { get; } = new MediaBrowserItemViewModelFactory();

        /// <summary>
        /// Free and TotalSize read the internal storage of the provider's card, and both give 0
        /// when there is no provider or the card is not a Media4KInputCard. The values come from
        /// the card object, and the file operations refresh them on the device side with
        /// PullAvipCardInternalStorageSettingsAsync.
        /// </summary>
        public long Free => (Provider?.Channel.Card as Media4KInputCard)?.Storage.Internal.Free ?? 0;
        public long TotalSize => (Provider?.Channel.Card as Media4KInputCard)?.Storage.Internal.Size ?? 0;
        /// <summary>
        /// A card whose internal storage reports size 0 counts as having no storage.
        /// </summary>
        public bool HasStorage => TotalSize != 0;

        /// <summary>
        /// Read by Create when it builds the context, so base.Create must already have set
        /// Provider.
        /// </summary>
        public string ProviderName => Provider?.Name ?? null;
        /// <summary>
        /// Always mirrors CurrentFolderItem.Path, and assignments are discarded. It serves as the
        /// paste destination, the parent for a new folder and the directory passed to a rename.
        /// </summary>
        public string Path
        {
            get => CurrentFolderItem.Path;
            set { }
        }

        public FolderItem CurrentFolderItem
        {
            // Falls back to Provider.Root until a folder is assigned, so Provider must be set
            // before the first read.
            get => _currentFolderItem ?? Provider.Root;
            set
            {
                _currentFolderItem = value;
                // Path, IsRoot and IsRootEmpty are derived from the current folder, so each one is
                // raised along with it.
                this.RaisePropertyChanged(() => CurrentFolderItem);
                this.RaisePropertyChanged(() => Path);
                this.RaisePropertyChanged(() => IsRoot);
                this.RaisePropertyChanged(() => IsRootEmpty);
            }
        }

        /// <summary>
        /// Compares path strings rather than folder instances, so a separately loaded root object
        /// still counts as the root.
        /// </summary>
        public bool IsRoot => CurrentFolderItem.Path == Provider.Root.Path;

        /// <summary>
        /// True only when the load has finished, the current folder is the root and no items are
        /// listed. An empty root that is still loading gives false.
        /// </summary>
        public bool IsRootEmpty => Context.InternalMediaState == InternalStorageMediaState.Loaded && IsRoot && Items.Count == 0;

        public bool IsLoading => Context.InternalMediaState == InternalStorageMediaState.Loading;

        public ObservableCollection<IMediaBrowserItemViewModel> Items
        {
            get => _items;
            set
            {
                _items = value;
                this.RaisePropertyChanged(() => Items);
            }
        }


        /// <summary>
        /// The cut and delete commands depend on having a selection, so their CanExecute properties
        /// are raised here.
        /// </summary>
        public IMediaBrowserItemViewModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                _selectedItem = value;
                this.RaisePropertyChanged(() => SelectedItem);
                this.RaisePropertyChanged(() => CanExecuteCutToClipboard);
                this.RaisePropertyChanged(() => CanExecuteDeleteItems);
            }
        }

        /// <summary>
        /// Publishes DragStartedChangedMessage with the current SelectedItem only when the value
        /// really changes. The property change is raised even for a repeated value.
        /// </summary>
        public bool IsDragStarted
        {
            get => _isDragStarted;
            set
            {
                if (_isDragStarted != value)
                {
                    Messenger.Publish(new DragStartedChangedMessage(SelectedItem, value));
                }

                _isDragStarted = value;
                this.RaisePropertyChanged(() => IsDragStarted);
            }
        }


        /// <summary>
        /// Created in Create. Its state drives IsLoading and IsRootEmpty, and its loading,
        /// cancelling and resetting methods are used by every navigation and file operation.
        /// </summary>
        public InternalStorageMediaContext Context { get; set; }


        public InternalStorageMediaProviderViewModel()
        {
            DragSupportedItemTypes.Add(typeof(ImageMediaBrowserItemViewModel));
            DragSupportedItemTypes.Add(typeof(VideoMediaBrowserItemViewModel));
        }

        /// <summary>
        /// Order matters: base.Create sets Provider, which ProviderName and the context need. The
        /// context receives this instance as its ViewModel. The three subscriptions made here stay
        /// active when the view is not shown, so copy-to-internal, replace-all and sync-complete
        /// requests are still handled then.
        /// </summary>
        public void Create(InternalContentProvider provider, PauseTokenSource listDirectoryPauser)
        {
            base.Create(provider);
            ListDirectoryPauser = listDirectoryPauser;
            Context = ObjectCreator.Create<InternalStorageMediaContext>(new { ViewModel = this, name = ProviderName });
            Context.PropertyChanged += Context_PropertyChanged;
            _requestCopyToInternalMessageToken = Messenger.Subscribe<CopyToInternalMessage>(CopyToInternalRequested);
            _replaceAllItemsOnInternalMessageToken = Messenger.Subscribe<ReplaceAllItemsOnInternalMessage>(ReplaceAllItemsOnInternalRequested);
            _mediaStorageSyncStatusMessageToken = Messenger.Subscribe<MediaStorageSyncStatusMessage>(OnMediaStorageSyncStatus);
        }

        /// <summary>
        /// Any change on the context raises every property of this view model, which keeps
        /// IsLoading, IsRootEmpty and the other derived values current.
        /// </summary>
        private void Context_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.RaiseAllPropertiesChanged();
        }

        /// <summary>
        /// Releases only the lifetime subscriptions made in Create. The navigation-time ones are
        /// released in OnNavigatingFrom.
        /// </summary>
        protected override void OnDisposeManaged()
        {
            Context.PropertyChanged -= Context_PropertyChanged;
            Messenger?.UnsubscribeGuarded(ref _requestCopyToInternalMessageToken);
            Messenger?.UnsubscribeGuarded(ref _replaceAllItemsOnInternalMessageToken);
            Messenger?.UnsubscribeGuarded(ref _mediaStorageSyncStatusMessageToken);
            base.OnDisposeManaged();
        }

        public override void OnNavigatingTo()
        {
            // The navigate subscription is tagged so that NavigateToFolder can test whether this
            // view is currently subscribed.
            _clipboardSetmMessageToken = Messenger.Subscribe<ClipboardSetMessage>(ClipboardSet);
            _navigateToFolderMessageToken = Messenger.Subscribe<NavigateToFolderMessage>(NavigateToFolderRequested, tag: "InternalMPVM_NavigateToFolderMessage");
            _requestDeleteItemMessageToken = Messenger.Subscribe<DeleteItemMessage>(DeleteItemRequested);
            _requestRenameItemMessageToken = Messenger.Subscribe<RenameItemMessage>(RenameItemRequested);
            // Starts a load of the current folder only when the context has not already loaded.
            // The returned task is not awaited.
            if (Context.InternalMediaState != InternalStorageMediaState.Loaded)
            {
                Context.LoadItemsAsync(CurrentFolderItem);
            }
            base.OnNavigatingTo();
        }


        public override void OnNavigatingFrom()
        {
            Messenger?.UnsubscribeGuarded(ref _clipboardSetmMessageToken);
            Messenger?.UnsubscribeGuarded(ref _navigateToFolderMessageToken);
            Messenger?.UnsubscribeGuarded(ref _requestDeleteItemMessageToken);
            Messenger?.UnsubscribeGuarded(ref _requestRenameItemMessageToken);
            // Stops any listing still running once the view is left. The returned task is not
            // awaited.
            Context.CancelAsync();
            base.OnNavigatingFrom();
        }


        /// <summary>
        /// Acts only on folders whose path starts with this provider's root path. For example, with
        /// a root of "/int", a message for "/int/clips" loads that folder and a message for
        /// "/usb/clips" is ignored.
        /// </summary>
        private void NavigateToFolderRequested(NavigateToFolderMessage obj)
        {
            if (obj.Item.Path.StartsWith(Provider.Root.Path))
            {
                Context.LoadItemsAsync(obj.Item).Forget();
            }
        }


        /// <summary>
        /// While this view is subscribed under the tag, it publishes a NavigateToFolderMessage,
        /// which comes back through NavigateToFolderRequested and loads the folder. Otherwise it
        /// resets the context and does not pass the folder on.
        /// </summary>
        private void NavigateToFolder(FolderItem folder)
        {
            if (Messenger.HasSubscriptionsForTag<NavigateToFolderMessage>("InternalMPVM_NavigateToFolderMessage"))
            {
                Messenger.Publish(new NavigateToFolderMessage(this, folder));
                return;
            }

            Context.ResetAsync();
        }

        /// <summary>
        /// Reloads the current folder. The file operations call this after they finish so the
        /// listing shows the changes.
        /// </summary>
        public void RefreshItems()
        {
            NavigateToFolder(CurrentFolderItem);
        }

        [WCCommand("NavigateUp")]
        public void NavigateUp()
        {
            // At the root Parent is null, so this falls back to Root and simply reloads the root.
            var folder = CurrentFolderItem?.Parent ?? Provider.Root;
            NavigateToFolder(folder);
        }


        [WCCommand("CutToClipboard", "CanExecuteCutToClipboard")]
        public void CutToClipboard()
        {
            // Writes the cut ID, a newline and the selected item's clipboard text.
            // PasteFromClipboardAsync later reads these lines as source paths.
            ClipboardService.SetText(ClipboardService.CutID + '\n' + (SelectedItem as IClipboardItemCopyable).CopyToClipboardText());
        }

        public bool CanExecuteCutToClipboard => SelectedItem != null;

        [WCCommand("PasteFromClipboard", "CanExecutePasteFromClipboard")]
        public async Task PasteFromClipboardAsync()
        {
            // Example: the text "<CutID>\n/a/x.mp4\n/a/y.mp4" splits into the ID and two paths,
            // and both files are moved into Path. Any other first line does nothing.
            string[] text = ClipboardService.GetText().Split('\n');
            IEnumerable<string> items = text.Skip(1);
            // The first line is upper-cased before it is matched, while
            // CanExecutePasteFromClipboard matches it with StartsWith on the raw text.
            switch (text[0]?.ToUpper())
            {
                case ClipboardService.CopyID:
                    await CopyItemsAsync(items, destinationPath: Path);
                    break;

                case ClipboardService.CutID:
                    await MoveItemsAsync(items, destinationPath: Path);
                    break;
            }
        }

        /// <summary>
        /// Reads the clipboard on every get. ClipboardSet raises it again whenever a
        /// ClipboardSetMessage arrives while the view is shown.
        /// </summary>
        public bool CanExecutePasteFromClipboard
        {
            get
            {
                var text = ClipboardService.GetText();
                return text.StartsWith(ClipboardService.CopyID) || text.StartsWith(ClipboardService.CutID);
            }
        }

        private void ClipboardSet(ClipboardSetMessage obj)
        {
            this.RaisePropertyChanged(() => CanExecutePasteFromClipboard);
        }

        /// <summary>
        /// Copies each path in files into destinationPath and passes "USB" as the source provider
        /// path. Declining the playback warning returns before anything is copied or refreshed.
        /// </summary>
        private async Task CopyItemsAsync(IEnumerable<string> files, string destinationPath)
        {
            string title = "Copy";
            try
            {
                if ((Provider.Channel.Card as Media4KInputCard).IsPlaying)
                {
                    var response = await InteractionService.ShowContentDialogAsync(title: title,
                                                                message: $"Playback will be stopped on both channels for module {Provider.Channel.Card.Slot.Number}.",
                                                                buttonOptions: MessageDialogOptions.DestructiveAffirmativeAndNegative,
                                                                settings: new DialogSettings { AffirmativeButtonText = "Stop playback and copy item" });
                    if (response == MessageDialogButtons.Negative)
                    {
                        return;
                    }
                }

                using (FileOperationProgressDialogViewModel progress = ObjectCreator.CreateAndStart<FileOperationProgressDialogViewModel>())
                {
                    progress.Title = title;
                    InteractionService.ShowProgressDialog(progress);

                    // Playback on every channel of the module is stopped before the first copy.
                    await StopAllPlaybackOnModule(progress);

                    foreach (var file in files)
                    {
                        progress.Message = "Copying";
                        progress.From = file;
                        progress.To = destinationPath;
                        progress.Status = "";
                        // The target keeps only the source file name. For example,
                        // "/media/clip.mp4" with destination "/int/f" becomes "/int/f/clip.mp4".
                        string fileName = MvvmCross.Mvx.IoCProvider.Resolve<IFileStore>().FileName(file, withExtension: true);
                        // Listing is paused for the length of each single copy and resumes after
                        // it.
                        using (PauseAsyncTask pausePlaylist = new PauseAsyncTask(ListDirectoryPauser))
                        {
                            await DeviceManagerService.DeviceContext.State.AvipCopyItemAsync(Provider.Channel.Card as Media4KInputCard, "USB", file, destinationPath + '/' + fileName);
                        }
                    }
                }
            }
            catch (Exception ex) when (ex is StorageOperationFailedException || ex is TimeoutException)
            {
                // The error dialog is not awaited, so the refresh and the settings pull run while
                // it is still open.
                InteractionService.ShowContentDialogAsync(title, ex.Message, MessageDialogOptions.Affirmative, new DialogSettings { AffirmativeButtonText = "Dismiss" }).Forget();
            }
            RefreshItems();
            // Pulls the card's internal storage settings from the device after the listing
            // refresh.
            await DeviceManagerService.DeviceContext.State.PullAvipCardInternalStorageSettingsAsync(Provider.Channel.Card as Media4KInputCard);
        }

        /// <summary>
        /// Moves each source path into destinationPath on this provider's own drive. Unlike copy,
        /// it does not pause listing and does not pull storage settings afterwards.
        /// </summary>
        private async Task MoveItemsAsync(IEnumerable<string> files, string destinationPath)
        {
            string title = "Move";
            try
            {
                if ((Provider.Channel.Card as Media4KInputCard).IsPlaying)
                {
                    var response = await InteractionService.ShowContentDialogAsync(title: title,
                                                                message: $"Playback will be stopped on both channels for module {Provider.Channel.Card.Slot.Number}.",
                                                                buttonOptions: MessageDialogOptions.DestructiveAffirmativeAndNegative,
                                                                settings: new DialogSettings { AffirmativeButtonText = "Stop playback and move item" });
                    if (response == MessageDialogButtons.Negative)
                    {
                        return;
                    }
                }

                using (FileOperationProgressDialogViewModel progress = ObjectCreator.CreateAndStart<FileOperationProgressDialogViewModel>())
                {
                    progress.Title = title;
                    InteractionService.ShowProgressDialog(progress);

                    await StopAllPlaybackOnModule(progress);

                    foreach (var sourcePath in files)
                    {
                        progress.Message = "Moving";
                        progress.From = sourcePath;
                        progress.To = destinationPath;
                        progress.Status = "";
                        // The context's listing is cancelled before each single move.
                        await Context.CancelAsync();
                        string fileName = MvvmCross.Mvx.IoCProvider.Resolve<IFileStore>().FileName(sourcePath, withExtension: true);
                        await DeviceManagerService.DeviceContext.State.AvipMoveItemAsync(Provider.Channel.Card as Media4KInputCard, Provider.ProviderPath, sourcePath, destinationPath + '/' + fileName);
                        // The clipboard is emptied after each moved item, so the same cut cannot
                        // be pasted a second time.
                        ClipboardService.SetText("");
                    }
                }
            }
            catch (Exception ex) when (ex is StorageOperationFailedException || ex is TimeoutException)
            {
                InteractionService.ShowContentDialogAsync(title, ex.Message, MessageDialogOptions.Affirmative, new DialogSettings { AffirmativeButtonText = "Dismiss" }).Forget();
            }
            RefreshItems();
        }

        /// <summary>
        /// Does not delete anything itself: it publishes a DeleteItemMessage for the selected item,
        /// which DeleteItemRequested handles while the view is shown.
        /// </summary>
        [WCCommand("DeleteItems", "CanExecuteDeleteItems")]
        public void DeleteItemsAsync()
        {
            Messenger.Publish(new DeleteItemMessage(this, SelectedItem.Item as FileSystemItem));
        }

        public bool CanExecuteDeleteItems => SelectedItem != null;

        /// <summary>
        /// Always asks for confirmation, adding the playback warning when the card is playing.
        /// Listing is cancelled once, before the first delete, and a failure stops the remaining
        /// items.
        /// </summary>
        private async Task DeleteItemsAsync(IEnumerable<FileSystemItem> items)
        {
            string title = "Delete";
            try
            {
                var baseMessage = "Selected items on the internal drive will be deleted.";
                var okButtonText = "Delete items";
                if ((Provider.Channel.Card as Media4KInputCard).IsPlaying)
                {
                    baseMessage += $"\n\nPlayback will be stopped on both channels for module {Provider.Channel.Card.Slot.Number}.";
                    okButtonText = "Stop playback and delete items";
                }
                var response = await InteractionService.ShowContentDialogAsync(title: title,
                                                            message: baseMessage,
                                                            buttonOptions: MessageDialogOptions.DestructiveAffirmativeAndNegative,
                                                            settings: new DialogSettings { AffirmativeButtonText = okButtonText });
                if (response == MessageDialogButtons.Negative)
                {
                    return;
                }

                using (ProgressDialogViewModel progress = ObjectCreator.CreateAndStart<ProgressDialogViewModel>())
                {
                    progress.Title = title;
                    InteractionService.ShowProgressDialog(progress);

                    await StopAllPlaybackOnModule(progress);

                    await Context.CancelAsync();

                    foreach (var item in items)
                    {
                        progress.Message = $"Deleting items from the internal drive on module {Provider.Channel.Card.Slot.Number}.";
                        progress.Status = $"Please wait...";
                        await DeviceManagerService.DeviceContext.State.AvipDeleteItemAsync(Provider.Channel.Card as Media4KInputCard, Provider.ProviderPath, item.Path);
                    }
                }
            }
            catch (Exception ex) when (ex is StorageOperationFailedException || ex is TimeoutException)
            {
                InteractionService.ShowContentDialogAsync(title, ex.Message, MessageDialogOptions.Affirmative, new DialogSettings { AffirmativeButtonText = "Dismiss" }).Forget();
            }
            RefreshItems();
            await DeviceManagerService.DeviceContext.State.PullAvipCardInternalStorageSettingsAsync(Provider.Channel.Card as Media4KInputCard);
        }

        /// <summary>
        /// Uses the same root path prefix filter as NavigateToFolderRequested and wraps the single
        /// item in an array.
        /// </summary>
        private void DeleteItemRequested(DeleteItemMessage obj)
        {
            if (obj.Item.Path.StartsWith(Provider.Root.Path))
            {
                DeleteItemsAsync(new[] { obj.Item }).Forget();
            }
        }

        /// <summary>
        /// Repeats until a folder is created or the user cancels. After a failure the error dialog
        /// is awaited and the form opens again with the name typed last. Cancelling returns without
        /// a refresh.
        /// </summary>
        [WCCommand("NewFolder")]
        public async Task NewFolderAsync()
        {
            string title = "New Folder";
            string lastName = "";
            while (true)
            {
                try
                {
                    FileSystemItemDialogViewModel fsidwm = ObjectCreator.CreateAndStart<FileSystemItemDialogViewModel>(new { isPlaying = (Provider.Channel.Card as Media4KInputCard).IsPlaying });
                    fsidwm.Title = title;
                    fsidwm.Message = $"Create a new folder at:";
                    fsidwm.OriginalPath = Path;
                    fsidwm.Path = Path;
                    fsidwm.Name = lastName;
                    if ((Provider.Channel.Card as Media4KInputCard).IsPlaying)
                    {
                        fsidwm.Settings.AffirmativeButtonText = "Stop playback and create folder";
                        fsidwm.ConditionMessage = $"Playback will be stopped on both channels for module {Provider.Channel.Card.Slot.Number}.";
                    }
                    else
                    {
                        fsidwm.Settings.AffirmativeButtonText = "Create folder";
                    }
                    var response = await InteractionService.ShowContentDialogAsync(fsidwm);
                    if (response == MessageDialogButtons.Negative)
                    {
                        return;
                    }

                    lastName = fsidwm.Name;
                    using (ProgressDialogViewModel progress = ObjectCreator.CreateAndStart<ProgressDialogViewModel>())
                    {
                        progress.Title = title;
                        InteractionService.ShowProgressDialog(progress);

                        await StopAllPlaybackOnModule(progress);
                        progress.Message = $"Creating folder on the internal drive on module {Provider.Channel.Card.Slot.Number}.";
                        progress.Status = $"Please wait...";
                        await Context.CancelAsync();
                        // The new folder's path is Path plus '/' plus the entered name. For
                        // example, "/int" and "clips" give "/int/clips".
                        await DeviceManagerService.DeviceContext.State.AvipCreateDirectoryAsync(Provider.Channel.Card as Media4KInputCard, Provider.ProviderPath, Path + '/' + fsidwm.Name);
                        break;
                    }
                }
                catch (Exception ex) when (ex is StorageOperationFailedException || ex is TimeoutException)
                {
                    await InteractionService.ShowContentDialogAsync(title, ex.Message, MessageDialogOptions.Affirmative, new DialogSettings { AffirmativeButtonText = "Dismiss" });
                }
            }
            RefreshItems();
        }

        /// <summary>
        /// Works like NewFolderAsync. It returns without any device call if the dialog is cancelled
        /// or the name is left unchanged, and it does not refresh the listing.
        /// </summary>
        [WCCommand("RenameItem")]
        public async Task RenameItemAsync(FileSystemItem item)
        {
            string title = "Rename";
            string originalPath = item.Path;
            string originalName = item.Name;
            string lastName = item.EditableName;
            while (true)
            {
                try
                {
                    FileSystemItemDialogViewModel fsidwm = ObjectCreator.CreateAndStart<FileSystemItemDialogViewModel>(new { isPlaying = (Provider.Channel.Card as Media4KInputCard).IsPlaying });
                    fsidwm.Title = title;
                    fsidwm.Message = $"Rename item at:";
                    fsidwm.OriginalPath = originalPath;
                    // The dialog is shown the item's parent folder, while the device call below
                    // passes Path as the directory.
                    fsidwm.Path = item.Parent.Path;
                    fsidwm.Name = lastName;
                    if ((Provider.Channel.Card as Media4KInputCard).IsPlaying)
                    {
                        fsidwm.Settings.AffirmativeButtonText = "Stop playback and rename item";
                        fsidwm.ConditionMessage = $"Playback will be stopped on both channels for module {Provider.Channel.Card.Slot.Number}.";
                    }
                    else
                    {
                        fsidwm.Settings.AffirmativeButtonText = "Rename item";
                    }
                    var response = await InteractionService.ShowContentDialogAsync(fsidwm);
                    if (response == MessageDialogButtons.Negative)
                    {
                        return;
                    }
                    if (item.EditableName == fsidwm.Name)
                    {
                        return;
                    }

                    lastName = fsidwm.Name;
                    using (ProgressDialogViewModel progress = ObjectCreator.CreateAndStart<ProgressDialogViewModel>())
                    {
                        progress.Title = title;
                        InteractionService.ShowProgressDialog(progress);
                        
                        await StopAllPlaybackOnModule(progress);
                        progress.Message = $"Renaming item on the internal drive on module {Provider.Channel.Card.Slot.Number}.";
                        progress.Status = $"Please wait...";
                        // EditableName is assigned before the call, and item.Name is read
                        // afterwards as the new name, next to the name captured before the edit.
                        item.EditableName = fsidwm.Name;
                        using(PauseAsyncTask pausePlaylist = new PauseAsyncTask(ListDirectoryPauser))
                        {
                            await DeviceManagerService.DeviceContext.State.AvipRenameItemAsync(Provider.Channel.Card as Media4KInputCard, Provider.ProviderPath, Path, originalName, item.Name);
                        }
                        break;
                    }
                }
                catch (Exception ex) when (ex is StorageOperationFailedException || ex is TimeoutException)
                {
                    // On failure item.Name is set back to the original name, and the loop reopens
                    // the dialog with the last entered name.
                    item.Name = originalName;
                    await InteractionService.ShowContentDialogAsync(title, ex.Message, MessageDialogOptions.Affirmative, new DialogSettings { AffirmativeButtonText = "Dismiss" });
                }
            }
        }

        /// <summary>
        /// Uses the same root path prefix filter as the delete and navigate handlers.
        /// </summary>
        private void RenameItemRequested(RenameItemMessage obj)
        {
            if (obj.Item.Path.StartsWith(Provider.Root.Path))
            {
                RenameItemAsync(obj.Item).Forget();
            }
        }

        /// <summary>
        /// The destination is captured once as the current Path, so later navigation does not
        /// change where the remaining items go. The method ends with an awaited context reset
        /// instead of RefreshItems.
        /// </summary>
        private async Task CopyItemsToInternalAsync(IEnumerable<FileSystemItem> items)
        {
            string title = "Copy to internal drive";
            string destinationPath = Path;
            try
            {
                if ((Provider.Channel.Card as Media4KInputCard).IsPlaying)
                {
                    var response = await InteractionService.ShowContentDialogAsync(title: title,
                                                                message: $"Playback will be stopped on both channels for module {Provider.Channel.Card.Slot.Number}.",
                                                                buttonOptions: MessageDialogOptions.DestructiveAffirmativeAndNegative,
                                                                settings: new DialogSettings { AffirmativeButtonText = "Stop playback and copy item" });
                    if (response == MessageDialogButtons.Negative)
                    {
                        return;
                    }
                }

                using (FileOperationProgressDialogViewModel progress = ObjectCreator.CreateAndStart<FileOperationProgressDialogViewModel>())
                {
                    progress.Title = title;
                    InteractionService.ShowProgressDialog(progress);

                    await StopAllPlaybackOnModule(progress);

                    foreach (var item in items)
                    {
                        progress.Message = "Copying";
                        progress.From = item.Path;
                        progress.To = destinationPath;
                        progress.Status = "";
                        string fileName = MvvmCross.Mvx.IoCProvider.Resolve<IFileStore>().FileName(item.Path, withExtension: true);
                        using (PauseAsyncTask pausePlaylist = new PauseAsyncTask(ListDirectoryPauser))
                        {
                            await DeviceManagerService.DeviceContext.State.AvipCopyItemAsync(Provider.Channel.Card as Media4KInputCard, "USB", item.Path, destinationPath + '/' + fileName);
                        }
                    }
                }
            }
            catch (Exception ex) when (ex is StorageOperationFailedException || ex is TimeoutException)
            {
                InteractionService.ShowContentDialogAsync(title, ex.Message, MessageDialogOptions.Affirmative, new DialogSettings { AffirmativeButtonText = "Dismiss" }).Forget();
            }
            await DeviceManagerService.DeviceContext.State.PullAvipCardInternalStorageSettingsAsync(Provider.Channel.Card as Media4KInputCard);
            await Context.ResetAsync();
        }

        /// <summary>
        /// Runs the copy without awaiting it and without the root path filter used by the other
        /// handlers. It is subscribed from Create, so it also runs while the view is not shown.
        /// </summary>
        private void CopyToInternalRequested(CopyToInternalMessage obj)
        {
            CopyItemsToInternalAsync(new[] { obj.Item }).Forget();
        }

        [WCCommand("DeleteAllItems")]
        public async Task DeleteAllItemsAsync()
        {
            string title = "Delete all items";
            string progressMessage = $"Deleting all items from the internal drive on module {Provider.Channel.Card.Slot.Number}.";
            try
            {
                // The Bold tags are placed in the dialog text as inline markup.
                var baseMessage = "<Bold>ALL</Bold> items on the internal drive will be deleted.";
                var provider = Provider.Channel.Card as Media4KInputCard;
                DeleteAllItemsDialogViewModel dialog = ObjectCreator.CreateAndStart<DeleteAllItemsDialogViewModel>(new { isPlaying = provider.IsPlaying });
                dialog.Title = title;
                dialog.Message = baseMessage;
                dialog.ModuleMessage = $"Module {provider.Slot.Number}";
                if (provider.IsPlaying)
                {
                    dialog.ConditionMessage = $"Playback will be stopped on both channels for module {provider.Slot.Number}.";
                }
                var response = await InteractionService.ShowContentDialogAsync(dialog);
                if (response == MessageDialogButtons.Negative)
                {
                    return;
                }

                using (ProgressDialogViewModel progress = ObjectCreator.CreateAndStart<ProgressDialogViewModel>())
                {
                    progress.Title = title;
                    InteractionService.ShowProgressDialog(progress);

                    await StopAllPlaybackOnModule(progress);

                    await Context.CancelAsync();

                    progress.Message = progressMessage;
                    progress.Status = $"Please wait...";
                    using (var pauser = new PauseAsyncTask(ListDirectoryPauser))
                    {
                        await RemoveAllItemsAsync();
                    }
                }
                InteractionService.ShowContentDialogAsync(title, $"{progressMessage}\n\n\n<Bold>Done</Bold>", MessageDialogOptions.Affirmative, new DialogSettings { AffirmativeButtonText = "Dismiss" }).Forget();
            }
            catch (Exception ex) when (ex is StorageOperationFailedException || ex is TimeoutException)
            {
                InteractionService.ShowContentDialogAsync(title, ex.Message, MessageDialogOptions.Affirmative, new DialogSettings { AffirmativeButtonText = "Dismiss" }).Forget();
            }
            NavigateToFolder(Provider.Root);
            RefreshItems();
            await DeviceManagerService.DeviceContext.State.PullAvipCardInternalStorageSettingsAsync(Provider.Channel.Card as Media4KInputCard);
        }

        /// <summary>
        /// Clears the internal drive and then copies the source drive's root items into it, both
        /// inside one listing pause. If a copy fails, the items already removed are not restored,
        /// and the error dialog reports the failure.
        /// </summary>
        public async Task ReplaceAllItemsFromAsync(FileContentProvider sourceProvider)
        {
            string title = "Replace all items on the internal drive";
            string progressMessage = "Transferring items from " + sourceProvider.ProviderPath + " to the internal drive.";
            try
            {
                var baseMessage = "You are replacing <Bold>all</Bold> the media items on the internal drive with items from the " + sourceProvider.ProviderPath + " drive.\u00A0 Large files can take several minutes.";
                var provider = Provider.Channel.Card as Media4KInputCard;
                // This dialog gets IsPlaying as a plain value, while the other dialogs get it
                // inside an anonymous object.
                ReplaceAllItemsDialogViewModel dialog = ObjectCreator.CreateAndStart<ReplaceAllItemsDialogViewModel>(provider.IsPlaying);
                dialog.Title = title;
                dialog.Message = baseMessage;
                dialog.ModuleMessage = $"Module {provider.Slot.Number}";
                if (provider.IsPlaying)
                {
                    dialog.ConditionMessage = $"Playback will be stopped on both channels for module {provider.Slot.Number}.";
                }
                var response = await InteractionService.ShowContentDialogAsync(dialog);
                if (response == MessageDialogButtons.Negative)
                {
                    return;
                }

                using (ProgressDialogViewModel progress = ObjectCreator.CreateAndStart<ProgressDialogViewModel>())
                {
                    progress.Title = title;
                    InteractionService.ShowProgressDialog(progress);

                    await StopAllPlaybackOnModule(progress);

                    await Context.CancelAsync();

                    progress.Message = progressMessage;
                    using (var pauser = new PauseAsyncTask(ListDirectoryPauser))
                    {
                        progress.Status = $"Clearing internal drive...";
                        await RemoveAllItemsAsync();
                        progress.Status = $"Copying items...";
                        await CopyAllItemsFromAsync(sourceProvider);
                    }
                }
                InteractionService.ShowContentDialogAsync(title, $"{progressMessage}\n\n\n<Bold>Done</Bold>", MessageDialogOptions.Affirmative, new DialogSettings { AffirmativeButtonText = "Dismiss" }).Forget();
            }
            catch (Exception ex) when (ex is StorageOperationFailedException || ex is TimeoutException)
            {
                InteractionService.ShowContentDialogAsync(title, ex.Message, MessageDialogOptions.Affirmative, new DialogSettings { AffirmativeButtonText = "Dismiss" }).Forget();
            }
            NavigateToFolder(Provider.Root);
            RefreshItems();
            await DeviceManagerService.DeviceContext.State.PullAvipCardInternalStorageSettingsAsync(Provider.Channel.Card as Media4KInputCard);
        }

        /// <summary>
        /// Streams the source root listing and copies each item into the internal root by file name
        /// alone, whatever folder is current. For example, "/usb/a.mp4" becomes the internal root
        /// path plus "/a.mp4". A failure stops the stream at that item.
        /// </summary>
        private async Task CopyAllItemsFromAsync(FileContentProvider sourceProvider)
        {
            await foreach (var item in sourceProvider.LoadItems<FileSystemItem>(sourceProvider.Root, ItemTypes.AllItems))
            {
                string fileName = MvvmCross.Mvx.IoCProvider.Resolve<IFileStore>().FileName(item.Path, withExtension: true);
                await DeviceManagerService.DeviceContext.State.AvipCopyItemAsync(Provider.Channel.Card as Media4KInputCard, sourceProvider.ProviderPath, item.Path, Provider.Root.Path + '/' + fileName);
            }
        }

        /// <summary>
        /// Runs the replace without awaiting it. It is subscribed from Create, so it also runs
        /// while the view is not shown.
        /// </summary>
        private void ReplaceAllItemsOnInternalRequested(ReplaceAllItemsOnInternalMessage obj)
        {
            ReplaceAllItemsFromAsync(obj.Provider).Forget();
        }

        /// <summary>
        /// Only a Completed status triggers a refresh, and every other status is ignored.
        /// </summary>
        private void OnMediaStorageSyncStatus(MediaStorageSyncStatusMessage obj)
        {
            if (obj.Status == MediaStorageSyncStatus.Completed)
            {
                RefreshItems();
            }
        }

        /// <summary>
        /// DeleteAllItemsAsync and ReplaceAllItemsFromAsync call this only after stopping playback
        /// and cancelling the context, and inside a pause of ListDirectoryPauser.
        /// </summary>
        private async Task RemoveAllItemsAsync()
        {
            // Deletes each item returned by the listing of the internal root, read whole first (each
            // delete moves the later items up a page). An exception on any item stops the rest.
            foreach (var item in await Provider.LoadItems<FileSystemItem>(Provider.Root, ItemTypes.AllItems).ToListAsync())
            {
                await DeviceManagerService.DeviceContext.State.AvipDeleteItemAsync(Provider.Channel.Card as Media4KInputCard, Provider.ProviderPath, item.Path);
            }
        }

        /// <summary>
        /// Visits each connector of the card that is a Media4KInputConnector and skips those whose
        /// active queue is already Idle. Copy and move pass a FileOperationProgressDialogViewModel
        /// here, and its message text is overwritten with each channel's name.
        /// </summary>
        private async Task StopAllPlaybackOnModule(ProgressDialogViewModel progress)
        {
            foreach (var c in Provider.Channel.Card.GetConnectors())
            {
                if (c is Media4KInputConnector channel)
                {
                    progress.Message = "Stopping playback on " + channel.FullName + '.';
                    progress.Status = "Please wait...";
                    if (channel.ActiveQueue.Status != Model.Playlists.PlayerStatus.Idle)
                    {
                        // The waiter is created before the stop request is sent, so it is in place
                        // before the player can report the status "Idle" for this channel.
                        using (WaitForEvent<MediaPlayerStatusUpdateMessage> wpsu = new WaitForEvent<MediaPlayerStatusUpdateMessage>(Messenger, (e) => e.Channel == channel && e.Status == "Idle"))
                        {
                            await DeviceManagerService.DeviceContext.State.ActiveQueueStopAsync(channel);
                            // The wait is bounded by the media storage controller's
                            // ShortOperationTimeout, and the message names the channel, so the
                            // caller's catch can report which player did not stop.
                            await wpsu.WaitAsync().TimeoutAsync(DeviceManagerService.DeviceContext.Device.Controllers.Get<IMediaStorageController>().ShortOperationTimeout, message: "Timed out waiting for " + channel.FullName + " player to stop.");
                        }
                    }
                }
            }
        }
    }
}
