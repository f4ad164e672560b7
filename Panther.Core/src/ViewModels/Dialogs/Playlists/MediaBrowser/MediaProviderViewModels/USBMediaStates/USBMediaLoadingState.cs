/*
 * Lists a USB folder into the browser view model. The entry hook empties the view model's items
 * and points it at the folder, then streams the provider's subfolders and then its files as item
 * view models, and finally moves the context to the loaded state. Each instance has one token
 * source, so a new LoadItemsAsync, CancelAsync or leaving the state stops the stream. A cancelled
 * listing only logs and makes no transition of its own, while any other failure drops to idle and
 * rethrows.
 */
using Panther.Core.Model.Playlists.MediaBrowser;

namespace Panther.Core.ViewModels.Dialogs.Playlists.MediaBrowser.MediaProviderViewModels.USBMediaStates
{
    public class USBMediaLoadingState : USBMediaStateBase
    {
        public override USBMediaState USBMediaState { get; } = USBMediaState.Loading;

        FolderItem _folder;
        /// <summary>
        /// Cancelled by LoadItemsAsync, OnExitAsync and CancelAsync, and set to null once listing
        /// ends, so later cancels through ?. do nothing.
        /// </summary>
        CancellationTokenSource _cts;


        public USBMediaLoadingState(USBMediaStateBase state, FolderItem folder) : base(state.USBMediaContext)
        {
            _folder = folder;
            _cts = new CancellationTokenSource();
        }

        protected override async Task OnEnterAsync()
        {
            try
            {
                // A cancellation already requested here is outside the inner catch, so it reaches
                // the outer handler, which switches to idle and rethrows.
                _cts.Token.ThrowIfCancellationRequested();

                var vm = this.USBMediaContext.ViewModel;
                vm.SelectedItem = null;
                vm.Items.Clear();
                vm.CurrentFolderItem = _folder;

                try
                {
                    MvvmCross.MvxOldLog.TaggedTrace("usb", $"{GetType().Name}.LoadItemsAsync Loading Items for {_folder.Path}");

                    // Folders are listed before files, so all folders come first in Items; the
                    // view model's pauser token is passed alongside the cancellation token.
                    await foreach (var folderItem in vm.Provider.GetFoldersAsync(_folder, _cts.Token, this.USBMediaContext.ViewModel.ListDirectoryPauser.Token))
                    {
                        if (_cts.IsCancellationRequested)
                        {
                            // discard remaining items
                            break;
                        }
                        Panther.Core.ViewModels.Dialogs.Playlists.MediaBrowser.MediaItemViewModels.IMediaBrowserItemViewModel mediaItem = vm.Factory.Create(folderItem);
                        // Cut, delete and rename are hidden on every listed entry, folder or file.
                        mediaItem.ShowCutItemToClipboard = false;
                        mediaItem.ShowDeleteItem = false;
                        mediaItem.ShowRenameItem = false;
                        vm.Items.Add(mediaItem);
                    }

                    // Turns a loop break caused by cancellation into an
                    // OperationCanceledException, so a partial listing never reaches the loaded
                    // state.
                    _cts.Token.ThrowIfCancellationRequested();

                    await foreach (var fileItem in vm.Provider.GetFilesAsync(_folder, _cts.Token, this.USBMediaContext.ViewModel.ListDirectoryPauser.Token))
                    {
                        if (_cts.IsCancellationRequested)
                        {
                            // discard remaining items
                            break;
                        }
                        Panther.Core.ViewModels.Dialogs.Playlists.MediaBrowser.MediaItemViewModels.IMediaBrowserItemViewModel mediaItem = vm.Factory.Create(fileItem);
                        mediaItem.ShowCutItemToClipboard = false;
                        mediaItem.ShowDeleteItem = false;
                        mediaItem.ShowRenameItem = false;
                        vm.Items.Add(mediaItem);
                    }

                    _cts.Token.ThrowIfCancellationRequested();

                    this.USBMediaContext.ChangeState(new USBMediaLoadedState(this), nameof(OnEnterAsync));
                    return;
                }
                catch (OperationCanceledException ex)
                {
                    // A cancelled listing only logs and returns, with no transition from here.
                    MvvmCross.MvxOldLog.TaggedTrace("usb", $"{GetType().Name}.LoadItemsAsync canceled for {_folder.Path}", ex);
                    return;
                }
                finally
                {
                    _cts = null;
                }
            }
            catch (Exception)
            {
                // Bail out to empty state if anything untoward occurs
                this.USBMediaContext.ChangeState(new USBMediaIdleState(this), nameof(OnEnterAsync));
                throw;
            }
        }

        public override Task LoadItemsAsync(FolderItem folder)
        {
            // Stops this instance's running enumeration before the base enters a new loading state
            // that has its own token source.
            _cts?.Cancel(true);
            return base.LoadItemsAsync(folder);
        }

        protected override async Task OnExitAsync()
        {
            _cts?.Cancel(true);
        }

        public override Task CancelAsync()
        {
            _cts?.Cancel(true);
            return base.CancelAsync();
        }
    }
}
