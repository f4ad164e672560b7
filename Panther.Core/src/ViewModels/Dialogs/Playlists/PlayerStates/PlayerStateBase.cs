/*
 * Base of every player state: it stores the owning context and the Can flags that the context
 * exposes as command guards. Clear, insert and drag default to true and PlayingText to "stopped";
 * every other flag defaults to false unless a subclass constructor turns it on. Each command sends
 * its request to the device state for the view model's channel, then either moves the context to a
 * new state or refreshes the queue items.
 */
using Panther.Core.Contexts;
using Panther.Core.Model;
using Panther.Core.Model.Playlists;

namespace Panther.Core.ViewModels.Dialogs.Playlists.PlayerStates
{
    public abstract class PlayerStateBase : StateBase
    {
        public string PlayingText { get; protected set; } = "stopped";

        public bool CanClearActiveQueueAsync { get; protected set; } = true;

        public bool CanInsertItemsAsync { get; protected set; } = true;

        public bool CanDragInternalStorageItemAsync { get; protected set; } = true;

        public PlayerStateBase(PlayerContext context)
        {
            PlayerContext = context;
        }

        public virtual PlayerState PlayerState { get; }

        public PlayerContext PlayerContext { get; protected set; }


        /// <summary>
        /// Read while a state is constructed, so flags set from it reflect the mode stored by
        /// PlayerContext.Create.
        /// </summary>
        protected bool IsStandardOperatingMode => this.PlayerContext.PlayerOperatingMode == MediaInputCardOperatingMode.Standard;

        public bool CanPlayAsync { get; protected set; }

        public virtual async Task PlayAsync()
        {
            // The device call comes first, so if it throws the context never switches to playing;
            // PauseAsync follows the same order.
            await this.PlayerContext.ViewModel.DeviceManagerService.DeviceContext.State.ActiveQueuePlayAsync(this.PlayerContext.ViewModel.Channel);
            await this.PlayerContext.PlayingAsync();
        }

        public bool CanStopAsync { get; protected set; }

        public virtual async Task StopAsync()
        {
            // Unlike play and pause, the state changes to stopping before the device call, which
            // turns off stop, play and skip requests while the device stops.
            await this.PlayerContext.StoppingAsync();
            await this.PlayerContext.ViewModel.DeviceManagerService.DeviceContext.State.ActiveQueueStopAsync(this.PlayerContext.ViewModel.Channel);
        }

        public bool CanPauseAsync { get; protected set; }

        public virtual async Task PauseAsync()
        {
            await this.PlayerContext.ViewModel.DeviceManagerService.DeviceContext.State.ActiveQueuePauseAsync(this.PlayerContext.ViewModel.Channel);
            await this.PlayerContext.PausedAsync();
        }

        public bool CanSkipForwardsAsync { get; protected set; }

        /// <summary>
        /// Indices run from 1 to the item count. With 5 items, index 3 becomes 4, and index 5
        /// becomes 1 when repeating but stays 5 otherwise. The new index is written to the queue
        /// before the device is told to advance.
        /// </summary>
        public virtual async Task NextAsync()
        {
            var nextIndex = this.PlayerContext.ViewModel.ActiveQueue.CurrentIndex;
            var itemCount = this.PlayerContext.ViewModel.ActiveQueue.Items.Count;
            if (nextIndex < itemCount)
            {
                nextIndex++;
            }
            else if (this.PlayerContext.ViewModel.ActiveQueue.PlayMode == PlayMode.Repeat)
            {
                nextIndex = 1;
            }
            this.PlayerContext.ViewModel.ActiveQueue.CurrentIndex = nextIndex;

            await this.PlayerContext.ViewModel.DeviceManagerService.DeviceContext.State.ActiveQueueNextAsync(this.PlayerContext.ViewModel.Channel);
        }

        public bool CanSkipBackwardsAsync { get; protected set; }

        public virtual async Task PreviousAsync()
        {
            var previousIndex = this.PlayerContext.ViewModel.ActiveQueue.CurrentIndex;
            var itemCount = this.PlayerContext.ViewModel.ActiveQueue.Items.Count;
            // Mirrors NextAsync: with 5 items, index 3 becomes 2, and index 1 becomes 5 when
            // repeating but stays 1 otherwise.
            if (previousIndex > 1)
            {
                previousIndex--;
            }
            else if (this.PlayerContext.ViewModel.ActiveQueue.PlayMode == PlayMode.Repeat)
            {
                previousIndex = itemCount;
            }
            this.PlayerContext.ViewModel.ActiveQueue.CurrentIndex = previousIndex;

            await this.PlayerContext.ViewModel.DeviceManagerService.DeviceContext.State.ActiveQueuePreviousAsync(this.PlayerContext.ViewModel.Channel);
        }

        public bool CanChangeResolutionAsync { get; protected set; }

        public bool CanChangeRepeatAsync { get; protected set; }

        public virtual async Task ClearActiveQueueAsync()
        {
            await this.PlayerContext.ViewModel.DeviceManagerService.DeviceContext.State.ActiveQueueClearAsync(this.PlayerContext.ViewModel.Channel);
            await this.PlayerContext.ViewModel.UpdateActiveQueueItems();
        }

        public bool CanRemoveSelectedItemsAsync { get; protected set; }

        public virtual async Task RemoveSelectedItemsAsync()
        {
            var vm = this.PlayerContext.ViewModel;
            // Removes from the highest index down, so index 5 goes before 2 and earlier removals
            // do not change the indices still to come. OrderByDescending buffers the selection
            // before the loop, so the refresh after each removal cannot disturb the iteration.
            foreach (var item in vm.SelectedItems.OrderByDescending(a => a.Index))
            {

                await vm.DeviceManagerService.DeviceContext.State.ActiveQueueRemoveItemAtAsync(vm.Channel, item.Index);
                await vm.UpdateActiveQueueItems();
            }
        }

        public bool CanEditSelectedItemAsync { get; protected set; }

        public virtual async Task EditSelectedItemAsync(IActiveQueueItem item)
        {
            await this.PlayerContext.ViewModel.DeviceManagerService.DeviceContext.State.ActiveQueueEditItemAsync(this.PlayerContext.ViewModel.Channel, item);
            await this.PlayerContext.ViewModel.UpdateActiveQueueItems();
        }

        public bool CanMoveItemsAsync { get; protected set; }

        public override string ToString()
        {
            // Appends the context name so the text identifies which player the state belongs to.
            return base.ToString() + "(" + PlayerContext.Name + ")";
        }
    }
}
