/*
 * Front of the player state machine. Create stores the view model, name and operating mode, then
 * blocks until the idle state is entered. Each Can property reads the current state's flag, and
 * each command paired with one runs the state's method only when that flag is set, otherwise doing
 * nothing. The states call back into PlayingAsync, StoppingAsync and PausedAsync, which use
 * ForceStateChangeTo to set the queue status and install a fresh state built from the current one.
 */
using Panther.Core.Contexts;
using Panther.Core.Model;
using Panther.Core.Model.Playlists;

namespace Panther.Core.ViewModels.Dialogs.Playlists.PlayerStates
{
    public class PlayerContext : ContextBase<PlayerStateBase>
    {
        public string PlayingText => State.PlayingText;
        public PlayerState PlayerState => State.PlayerState;

        public ActiveQueueViewModel? ViewModel { get; private set; }

        public MediaInputCardOperatingMode PlayerOperatingMode { get; private set; }

        public PlayerContext()
        {
        }

        /// <summary>
        /// PlayerOperatingMode must be set before the idle state is created, because its
        /// constructor reads the mode to decide CanEditSelectedItemAsync; Wait blocks until that
        /// state is in place.
        /// </summary>
        public void Create(ActiveQueueViewModel viewmodel, string name, MediaInputCardOperatingMode playerOperatingMode)
        {
            this.Name = name;
            ViewModel = viewmodel;
            PlayerOperatingMode = playerOperatingMode;
            // Initialize with Idle state
            ChangeStateAsync(new PlayerIdleState(this), nameof(Create)).Wait();
        }

        /// <summary>
        /// Returns at once if already in the requested state. Otherwise it sets the queue status
        /// first, casting the state to PlayerStatus by numeric value, then creates the matching
        /// state from the current one. A value with no case updates the status but leaves the state
        /// unchanged.
        /// </summary>
        public async Task ForceStateChangeTo(PlayerState state)
        {
            if (state == PlayerState)
                return;

            ViewModel.ActiveQueue.Status = (PlayerStatus)state;

            switch (state)
            {
                case PlayerState.Idle:
                    await ChangeStateAsync(new PlayerIdleState(State), nameof(ForceStateChangeTo));
                    break;
                case PlayerState.Playing:
                    await ChangeStateAsync(new PlayerPlayingState(State), nameof(ForceStateChangeTo));
                    break;
                case PlayerState.Paused:
                    await ChangeStateAsync(new PlayerPausedState(State), nameof(ForceStateChangeTo));
                    break;
                case PlayerState.Connecting:
                    await ChangeStateAsync(new PlayerConnectingState(State), nameof(ForceStateChangeTo));
                    break;
                case PlayerState.Configured:
                    await ChangeStateAsync(new PlayerConfiguredState(State), nameof(ForceStateChangeTo));
                    break;
                case PlayerState.Disconnecting:
                    await ChangeStateAsync(new PlayerDisconnectingState(State), nameof(ForceStateChangeTo));
                    break;
                case PlayerState.Retrying:
                    await ChangeStateAsync(new PlayerRetryingState(State), nameof(ForceStateChangeTo));
                    break;
                case PlayerState.Stopping:
                    await ChangeStateAsync(new PlayerStoppingState(State), nameof(ForceStateChangeTo));
                    break;
            }
        }

        public bool CanPlayAsync => State.CanPlayAsync;

        /// <summary>
        /// A call is ignored when the flag is false; for example, PlayAsync in the playing state
        /// does nothing because that state clears CanPlayAsync.
        /// </summary>
        public async Task PlayAsync()
        {
            if (CanPlayAsync)
            {
                await State.PlayAsync();
            }
        }

        /// <summary>
        /// Called by PlayerStateBase.PlayAsync after the device has been told to play.
        /// </summary>
        public Task PlayingAsync()
        {
            return ForceStateChangeTo(PlayerState.Playing);
        }

        public bool CanStopAsync => State.CanStopAsync;

        public async Task StopAsync()
        {
            if (CanStopAsync)
            {
                await State.StopAsync();
            }
        }

        /// <summary>
        /// Called by PlayerStateBase.StopAsync before the device stop; the stopping state clears
        /// CanStopAsync, so a repeated stop is ignored meanwhile.
        /// </summary>
        public Task StoppingAsync()
        {
            return ForceStateChangeTo(PlayerState.Stopping);
        }

        /// <summary>
        /// Only an explicit false from the current item blocks pausing; a null anywhere in the
        /// chain compares as not false, so the state flag alone decides.
        /// </summary>
        public bool CanPauseAsync => State.CanPauseAsync && this.ViewModel?.Channel?.ActiveQueue?.CurrentItem?.CanPause != false;

        public async Task PauseAsync()
        {
            if (CanPauseAsync)
            {
                await State.PauseAsync();
            }
        }

        public Task PausedAsync()
        {
            return ForceStateChangeTo(PlayerState.Paused);
        }

        public bool CanSkipForwardsAsync => State.CanSkipForwardsAsync;

        /// <summary>
        /// Skipping is a silent no-op unless the current state allows it; the idle, configured,
        /// disconnecting and stopping states all disallow it.
        /// </summary>
        public async Task NextAsync()
        {
            if (CanSkipForwardsAsync)
            {
                await State.NextAsync();
            }
        }

        public bool CanSkipBackwardsAsync => State.CanSkipBackwardsAsync;

        public async Task PreviousAsync()
        {
            if (CanSkipBackwardsAsync)
            {
                await State.PreviousAsync();
            }
        }

        public bool CanClearActiveQueueAsync => State.CanClearActiveQueueAsync;

        public async Task ClearActiveQueueAsync()
        {
            if (CanClearActiveQueueAsync)
            {
                await State.ClearActiveQueueAsync();
            }
        }

        public bool CanChangeResolutionAsync => State.CanChangeResolutionAsync;

        public bool CanChangeRepeatAsync => State.CanChangeRepeatAsync;

        public bool CanRemoveSelectedItemsAsync => State.CanRemoveSelectedItemsAsync;

        public async Task RemoveSelectedItemsAsync()
        {
            if (CanRemoveSelectedItemsAsync)
            {
                await State.RemoveSelectedItemsAsync();
            }
        }

        public bool CanEditSelectedItemAsync => State.CanEditSelectedItemAsync;

        public async Task EditSelectedItemAsync(IActiveQueueItem item)
        {
            if (CanEditSelectedItemAsync)
            {
                await State.EditSelectedItemAsync(item);
            }
        }

        public bool CanMoveItemsAsync => State.CanMoveItemsAsync;

        public bool CanInsertItemsAsync => State.CanInsertItemsAsync;

        public bool CanDragInternalStorageItemAsync => State.CanDragInternalStorageItemAsync;
    }
}
