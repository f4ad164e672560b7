/*
 * Common base of the USB browsing states; each state holds the owning context. By default, loading
 * a folder enters a new loading state for it and cancelling enters idle, and subclasses override
 * either one to act first.
 */
using Panther.Core.Contexts;
using Panther.Core.Model.Playlists.MediaBrowser;

namespace Panther.Core.ViewModels.Dialogs.Playlists.MediaBrowser.MediaProviderViewModels.USBMediaStates
{
    public abstract class USBMediaStateBase : StateBase
    {
        public USBMediaStateBase(USBMediaContext context)
        {
            USBMediaContext = context;
        }

        public virtual USBMediaState USBMediaState { get; }

        public USBMediaContext USBMediaContext { get; protected set; }

        public virtual Task LoadItemsAsync(FolderItem folder)
        {
            return USBMediaContext.ChangeStateAsync(new USBMediaLoadingState(this, folder), nameof(LoadItemsAsync));
        }

        public virtual Task CancelAsync()
        {
            return USBMediaContext.ChangeStateAsync(new USBMediaIdleState(this), nameof(CancelAsync));
        }
    }
}
