/*
 * Holds the state machine for browsing internal storage media. Create binds the view model and
 * name, then blocks until the idle state is installed. After that, loading and cancelling go to
 * whichever state is current, so the outcome depends on that state.
 */
using Panther.Core.Contexts;
using Panther.Core.Model.Playlists.MediaBrowser;
using Panther.Core.ViewModels.Dialogs.Mediabrowser.MediaProviderViewModels;

namespace Panther.Core.ViewModels.Dialogs.Playlists.MediaBrowser.MediaProviderViewModels.InternalMediaStates
{
    public class InternalStorageMediaContext : ContextBase<InternalStorageMediaStateBase>
    {
        public InternalStorageMediaState InternalMediaState => State.InternalMediaState;

        public InternalStorageMediaProviderViewModel ViewModel { get; private set; }

        public InternalStorageMediaContext()
        {
        }

        public void Create(InternalStorageMediaProviderViewModel viewmodel, string name)
        {
            this.Name = name;
            ViewModel = viewmodel;
            // Initialize with Idle state
            ChangeStateAsync(new InternalStorageMediaIdleState(this), nameof(Create)).Wait();
        }

        public Task LoadItemsAsync(FolderItem folder)
        {
            return State.LoadItemsAsync(folder);
        }

        public Task CancelAsync()
        {
            return State.CancelAsync();
        }
        /// <summary>
        /// Unlike CancelAsync, this goes straight to a new idle state without consulting the
        /// current state, whatever that state is.
        /// </summary>
        public Task ResetAsync()
        {
            return ChangeStateAsync(new InternalStorageMediaIdleState(this), nameof(ResetAsync));
        }
    }
}
