/*
 * Base of the paused, playing and retrying states. It asks the user before clearing the queue, or
 * before removing a selection that includes the current item, and calls the base behaviour only on
 * an affirmative answer.
 */
using Panther.Core.Model.Playlists;
using Panther.Core.Resources;

namespace Panther.Core.ViewModels.Dialogs.Playlists.PlayerStates
{
    public abstract class PlayerPlaybackState : PlayerStateBase
    {
        public PlayerPlaybackState(PlayerContext context) : base(context)
        {
        }

        public override async Task ClearActiveQueueAsync()
        {
            var vm = this.PlayerContext.ViewModel;

            var dialogSettings = new DialogSettings { AffirmativeButtonText = "Yes, clear queue", NegativeButtonText = "No" };
            if (await vm.InteractionService.ShowContentDialogAsync(LocalStrings.Playlist_ClearQueue_Warning_Header, LocalStrings.Playlist_ClearQueue_Warning, MessageDialogOptions.AffirmativeAndNegative, dialogSettings) != MessageDialogButtons.Affirmative)
            {
                return;
            }

            // The queue is stopped through the context before clearing; that StopAsync acts only
            // when the current state's CanStopAsync is set, and all three subclasses set it.
            await this.PlayerContext.StopAsync();
            await base.ClearActiveQueueAsync();
        }

        public override async Task RemoveSelectedItemsAsync()
        {
            var vm = this.PlayerContext.ViewModel;
            // Asks only when the selection includes the current index: selecting 2 and 4 with
            // CurrentIndex 4 prompts, while selecting 2 and 3 goes straight to removal.
            if (vm.SelectedItems.OrderByDescending(a => a.Index).Any(i => i.Index == vm.ActiveQueue.CurrentIndex))
            {
                var dialogSettings = new DialogSettings { AffirmativeButtonText = "Yes, remove item" };
                if (await vm.InteractionService.ShowContentDialogAsync(LocalStrings.Playlist_RemoveItem_Warning_Header, LocalStrings.Playlist_RemoveItem_Warning, MessageDialogOptions.DestructiveAffirmativeAndNegative, dialogSettings) != MessageDialogButtons.Affirmative)
                {
                    return;
                }
            }
            await base.RemoveSelectedItemsAsync();
        }
    }
}
