/*
 * Runs a small state machine that loads the contents of an internal storage folder into the
 * provider view model. Idle and Loaded move to Loading when LoadItemsAsync is called. Loading
 * clears the list, streams in folders and then files as item view models, and moves to Loaded when
 * the listing finishes. A new LoadItemsAsync, a CancelAsync or leaving the state cancels the
 * running listing through a token, and any failure other than cancellation inside the listing
 * sends the context back to Idle and is rethrown.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using MvvmCross;
using Panther.Core.Contexts;
using Panther.Core.Model.Playlists.MediaBrowser;
using Panther.Core.ViewModels.Dialogs.Mediabrowser.MediaProviderViewModels;
using Panther.Core.ViewModels.Dialogs.Playlists.MediaBrowser.MediaItemViewModels;
using System.Threading;

namespace Panther.Core.ViewModels.Dialogs.Playlists.MediaBrowser.MediaProviderViewModels.InternalMediaStates
{
    public class InternalStorageMediaIdleState : InternalStorageMediaStateBase
    {
        public override InternalStorageMediaState InternalMediaState => InternalStorageMediaState.Idle;

        /// <summary>
        /// Builds Idle from a previous state, sharing its context; the other constructor starts
        /// from a bare context.
        /// </summary>
        public InternalStorageMediaIdleState(InternalStorageMediaStateBase state) : base(state.InternalMediaContext)
        {
        }

        public InternalStorageMediaIdleState(InternalStorageMediaContext context) : base(context)
        {
        }

        public override Task LoadItemsAsync(FolderItem folder)
        {
            return InternalMediaContext.ChangeStateAsync(new InternalStorageMediaLoadingState(this, folder), "LoadItemsAsync");
        }
    }

    public class InternalStorageMediaLoadedState : InternalStorageMediaStateBase
    {
        public override InternalStorageMediaState InternalMediaState => InternalStorageMediaState.Loaded;

        public InternalStorageMediaLoadedState(InternalStorageMediaStateBase state) : base(state.InternalMediaContext)
        {
        }
    }

    public class InternalStorageMediaLoadingState : InternalStorageMediaStateBase
    {
        public override InternalStorageMediaState InternalMediaState => InternalStorageMediaState.Loading;

        private FolderItem _folder;
        /// <summary>
        /// Created in the constructor and cleared in finally when the listing ends, so later
        /// cancels through ?. do nothing once loading is over.
        /// </summary>
        CancellationTokenSource? _cts;

        public InternalStorageMediaLoadingState(InternalStorageMediaStateBase state, FolderItem folder) : base(state.InternalMediaContext)
        {
            _folder = folder;
            _cts = new CancellationTokenSource();
        }

        protected override async Task OnEnterAsync()
        {
            try
            {
                // A cancellation that arrives before the listing begins is thrown here, outside
                // the inner try, so the outer catch moves the context to Idle and rethrows it.
                _cts.Token.ThrowIfCancellationRequested();

                var viewmodel = InternalMediaContext.ViewModel;

                // The selection and list are cleared and the current folder set before
                // enumeration, so the list fills as items arrive.
                viewmodel.SelectedItem = null;
                viewmodel.Items.Clear();
                viewmodel.CurrentFolderItem = _folder;

                try
                {
                    MvxOldLog.TaggedTrace("usr", GetType().Name + ".LoadItemsAsync Loading Items for " + _folder.Path);
                    var folders = viewmodel.Provider.GetFoldersAsync(_folder, _cts.Token, InternalMediaContext.ViewModel.ListDirectoryPauser.Token);
                    await foreach (var folder in folders)
                    {
                        // A cancelled listing stops adding items, and the throw after the loop
                        // keeps it from reaching the files step or Loaded.
                        if (_cts.IsCancellationRequested)
                            break;

                        IMediaBrowserItemViewModel mbvm = viewmodel.Factory.Create(folder);
                        // Items listed from internal storage have the copy-to-internal and
                        // copy-to-clipboard actions hidden.
                        mbvm.ShowCopyToInternal = false;
                        mbvm.ShowCopyItemToClipboard = false;
                        viewmodel.Items.Add(mbvm);
                    }

                    //files next
                    _cts.Token.ThrowIfCancellationRequested();

                    var files = viewmodel.Provider.GetFilesAsync(_folder, _cts.Token, InternalMediaContext.ViewModel.ListDirectoryPauser.Token);
                    await foreach (var file in files)
                    {
                        if (_cts.IsCancellationRequested)
                            break;

                        IMediaBrowserItemViewModel mbvm = viewmodel.Factory.Create(file);
                        mbvm.ShowCopyToInternal = false;
                        mbvm.ShowCopyItemToClipboard = false;
                        viewmodel.Items.Add(mbvm);
                    }

                    _cts.Token.ThrowIfCancellationRequested();

                    // Loaded is entered only when both listings ran through without cancellation;
                    // if this change throws, the outer catch sends the context to Idle.
                    InternalMediaContext.ChangeState(new InternalStorageMediaLoadedState(this), "OnEnterAsync");
                }
                catch (OperationCanceledException oce)
                {
                    // Cancellation is logged and swallowed with no state change here; the
                    // LoadItemsAsync, CancelAsync or exit that cancelled it is what moves the
                    // context on.
                    MvxOldLog.TaggedTrace("usr", GetType().Name + ".LoadItemsAsync canceled for " + _folder.Path, oce);
                }
                finally
                {
                    _cts = null;
                }
            }
            catch (Exception)
            {
                InternalMediaContext.ChangeState(new InternalStorageMediaIdleState(this), "OnEnterAsync");
                throw;
            }
        }

        public override Task LoadItemsAsync(FolderItem folder)
        {
            // Cancels the running listing first, then the base method enters a new Loading state
            // for the given folder.
            _cts?.Cancel(true);
            return base.LoadItemsAsync(folder);
        }

        protected override async Task OnExitAsync()
        {
            _cts?.Cancel(true);
        }

        /// <summary>
        /// Cancels and returns to Idle, leaving the partly filled item list as it is.
        /// </summary>
        public override Task CancelAsync()
        {
            _cts?.Cancel(true);
            return InternalMediaContext.ChangeStateAsync(new InternalStorageMediaIdleState(this), "CancelAsync");
        }
    }

    public abstract class InternalStorageMediaStateBase : StateBase
    {
        public InternalStorageMediaStateBase(InternalStorageMediaContext context)
        {
            InternalMediaContext = context;
        }

        public virtual InternalStorageMediaState InternalMediaState { get; }

        public InternalStorageMediaContext InternalMediaContext { get; protected set; }

        /// <summary>
        /// Default used by Idle and Loaded, which start a new Loading state for the folder;
        /// CancelAsync does nothing by default.
        /// </summary>
        public virtual async Task LoadItemsAsync(FolderItem folder)
        {
            await InternalMediaContext.ChangeStateAsync(new InternalStorageMediaLoadingState(this, folder), "LoadItemsAsync");
        }

        public virtual async Task CancelAsync() { }
    }
}
