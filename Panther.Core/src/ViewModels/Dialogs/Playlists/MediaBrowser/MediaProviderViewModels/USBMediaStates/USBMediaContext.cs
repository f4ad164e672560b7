/*
 * Holds the USB media browsing state machine. Create must run first: it sets the view model the
 * states read and blocks on Wait until the idle state is entered. LoadItemsAsync and CancelAsync
 * then go to the current state, which decides whether to start loading, cancel a running load or
 * return to idle.
 */
using Panther.Core.Contexts;
using Panther.Core.Model.Playlists.MediaBrowser;
using Panther.Core.ViewModels.Dialogs.Mediabrowser.MediaProviderViewModels;

namespace Panther.Core.ViewModels.Dialogs.Playlists.MediaBrowser.MediaProviderViewModels.USBMediaStates
{
    public class USBMediaContext : ContextBase<USBMediaStateBase>
    {
        public USBMediaState USBMediaState => State.USBMediaState;

        public USBMediaProviderViewModel ViewModel { get; private set; }

        public USBMediaContext()
        {
        }

        public void Create(USBMediaProviderViewModel viewmodel, string name)
        {
            this.Name = name;
            ViewModel = viewmodel;
            // Initialize with Idle state
            ChangeStateAsync(new USBMediaIdleState(this), nameof(Create)).Wait();
        }

        public Task LoadItemsAsync(FolderItem folder)
        {
            return State.LoadItemsAsync(folder);
        }

        public Task CancelAsync()
        {
            return State.CancelAsync();
        }
    }
}
