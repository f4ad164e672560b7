/*
 * Holds the context and states that load the sync group list into its provider view model. They
 * follow the same Idle, Loading and Loaded flow as the internal storage states, but with a flat
 * file listing and no folder. The context forwards LoadItemsAsync and CancelAsync to the current
 * state, and ResetAsync forces Idle from any state. Loading clears the list, adds an item view
 * model per file, and enters Loaded only if no cancellation occurred; other failures send the
 * context back to Idle and are rethrown.
 */
using System;
using System.Threading.Tasks;
using Panther.Core.Contexts;
using Panther.Core.ViewModels.Dialogs.Mediabrowser.MediaProviderViewModels;
using System.Threading;
using MvvmCross;
using Panther.Core.Model.Playlists.MediaBrowser;
using Panther.Core.ViewModels.Dialogs.Playlists.MediaBrowser.MediaItemViewModels;
using Panther.Core.ViewModels.Dialogs.Playlists.MediaBrowser.MediaProviderViewModels.InternalMediaStates;

namespace Panther.Core.ViewModels.Dialogs.Playlists.MediaBrowser.MediaProviderViewModels.InternalMediaStates
{
    public class SyncGroupMediaContext : ContextBase<SyncGroupMediaStateBase>
    {
        /// <summary>
        /// Reports the current state's value from the internal storage enum, which these states
        /// reuse.
        /// </summary>
        public InternalStorageMediaState InternalMediaState => State.InternalMediaState;

        public SyncGroupMediaProviderViewModel ViewModel { get; private set; }

        public SyncGroupMediaContext()
        {}

        /// <summary>
        /// Sets the view model that the loading state fills and enters Idle; the forwarding methods
        /// below rely on a current state having been set here.
        /// </summary>
        public void Create(SyncGroupMediaProviderViewModel viewmodel, string name)
        {
            Name = name;

            ViewModel = viewmodel;

            //begin startup initial state
            //blocking otherwise Create finishes but initial state is not guaranteed to be properly entered/initialized
            ChangeStateAsync(new SyncGroupMediaIdleState(this), nameof(Create)).Wait();
        }

        public Task LoadItemsAsync()
        {
            return State.LoadItemsAsync();
        }

        public Task CancelAsync()
        {
            return State.CancelAsync();
        }

        /// <summary>
        /// Unlike CancelAsync, which only Loading acts on, this replaces whatever the current state
        /// is with a fresh Idle.
        /// </summary>
        public Task ResetAsync()
        {
            return ChangeStateAsync(new SyncGroupMediaIdleState(this), nameof(ResetAsync));
        }
    }

    public class SyncGroupMediaIdleState : SyncGroupMediaStateBase
    {
        public override InternalStorageMediaState InternalMediaState => InternalStorageMediaState.Idle;

        public SyncGroupMediaIdleState(SyncGroupMediaStateBase state) : base(state.InternalMediaContext)
        {
        }

        public SyncGroupMediaIdleState(SyncGroupMediaContext context) : base(context)
        {
        }

        /// <summary>
        /// From Idle, a load starts a new Loading state; Loaded reaches the same result through the
        /// base method.
        /// </summary>
        public override Task LoadItemsAsync()
        {
            return InternalMediaContext.ChangeStateAsync(new SyncGroupMediaLoadingState(this), "LoadItemsAsync");
        }
    }

    public class SyncGroupMediaLoadedState : SyncGroupMediaStateBase
    {
        public override InternalStorageMediaState InternalMediaState => InternalStorageMediaState.Loaded;

        public SyncGroupMediaLoadedState(SyncGroupMediaStateBase state) : base(state.InternalMediaContext)
        {
        }
    }

    public class SyncGroupMediaLoadingState : SyncGroupMediaStateBase
    {
        public override InternalStorageMediaState InternalMediaState => InternalStorageMediaState.Loading;

        /// <summary>
        /// Cleared in finally once the listing ends, so later cancels through ?. are no-ops.
        /// </summary>
        CancellationTokenSource? _cts;

        public SyncGroupMediaLoadingState(SyncGroupMediaStateBase state) : base(state.InternalMediaContext)
        {
            _cts = new CancellationTokenSource();
        }

        protected override async Task OnEnterAsync()
        {
            try
            {
                // A cancellation before the listing starts is thrown outside the inner try, so the
                // outer catch sends the context to Idle and rethrows.
                _cts.Token.ThrowIfCancellationRequested();

                var viewmodel = InternalMediaContext.ViewModel;

                viewmodel.SelectedItem = null;
                viewmodel.Items.Clear();

                try
                {
                    MvxOldLog.TaggedTrace("usr", GetType().Name + ".LoadItemsAsync Loading Items for sync groups");

                    // Files are listed without a folder argument, and each becomes an item view
                    // model with copy-to-internal and copy-to-clipboard hidden.
                    var files = viewmodel.Provider.GetFilesAsync(_cts.Token, InternalMediaContext.ViewModel.ListDirectoryPauser.Token);
                    await foreach (var file in files)
                    {
                        if (_cts.IsCancellationRequested)
                            break;

                        IMediaBrowserItemViewModel mbvm = viewmodel.Factory.Create(file);
                        mbvm.ShowCopyToInternal = false;
                        mbvm.ShowCopyItemToClipboard = false;
                        viewmodel.Items.Add(mbvm);
                    }

                    // A loop broken by cancellation throws here, so a partial list never reaches
                    // Loaded.
                    _cts.Token.ThrowIfCancellationRequested();

                    InternalMediaContext.ChangeState(new SyncGroupMediaLoadedState(this), "OnEnterAsync");
                }
                catch (OperationCanceledException oce)
                {
                    // Cancellation is logged and not rethrown; the call that cancelled is what
                    // moves the context on.
                    MvxOldLog.TaggedTrace("usr", GetType().Name + ".LoadItemsAsync canceled for sync groups", oce);
                }
                finally
                {
                    _cts = null;
                }
            }
            catch (Exception)
            {
                InternalMediaContext.ChangeState(new SyncGroupMediaIdleState(this), "OnEnterAsync");
                throw;
            }
        }

        /// <summary>
        /// Restarts loading by cancelling the running listing before the base method enters a new
        /// Loading state.
        /// </summary>
        public override Task LoadItemsAsync()
        {
            _cts?.Cancel(true);
            return base.LoadItemsAsync();
        }

        protected override async Task OnExitAsync()
        {
            _cts?.Cancel(true);
        }

        /// <summary>
        /// Stops the listing and returns to Idle, keeping whatever items were already added.
        /// </summary>
        public override Task CancelAsync()
        {
            _cts?.Cancel(true);
            return InternalMediaContext.ChangeStateAsync(new SyncGroupMediaIdleState(this), "CancelAsync");
        }
    }

    public abstract class SyncGroupMediaStateBase : StateBase
    {
        public SyncGroupMediaStateBase(SyncGroupMediaContext context)
        {
            InternalMediaContext = context;
        }

        public virtual InternalStorageMediaState InternalMediaState { get; }

        public SyncGroupMediaContext InternalMediaContext { get; protected set; }

        /// <summary>
        /// Defaults shared by Idle and Loaded: a load enters Loading, and a cancel does nothing.
        /// </summary>
        public virtual async Task LoadItemsAsync()
        {
            await InternalMediaContext.ChangeStateAsync(new SyncGroupMediaLoadingState(this), "LoadItemsAsync");
        }

        public virtual async Task CancelAsync() { }
    }
}
