/*
 * Wraps one Playlist for display and editing. Name and Slot write straight to the model, and any
 * PropertyChangedMessage whose sender is this playlist refreshes the device's playlist resources
 * and saves the playlist. Create must be called before use, since it sets the playlist and
 * subscribes on the main thread; disposing unsubscribes. Removal asks for confirmation, and
 * messages are ignored while it runs.
 */
using MvvmCross.Plugin.Messenger;
using Panther.Core.Model;
using Panther.Core.MVVM;
using Panther.Core.Resources;

namespace Panther.Core.ViewModels.Dialogs.Playlists
{
    public class PlaylistViewModel : BaseViewModel
    {
        /// <summary>
        /// Kept so OnDisposeManaged can unsubscribe.
        /// </summary>
        MvxSubscriptionToken? _propertyChangedMessageToken;
        /// <summary>
        /// True only while RemovePlaylist runs, so messages arriving then do not trigger a save of
        /// the playlist being removed.
        /// </summary>
        bool _removing;

        public void Create(Playlist playlist)
        {
            Playlist = playlist;
            this._propertyChangedMessageToken = Messenger.SubscribeOnMainThread<PropertyChangedMessage>(DoPropertyChangedMessage);
        }

        protected override void OnDisposeManaged()
        {
            base.OnDisposeManaged();
            Messenger?.UnsubscribeGuarded(ref _propertyChangedMessageToken);
        }

        async void DoPropertyChangedMessage(PropertyChangedMessage obj)
        {
            // Messages for other playlists are skipped, so each view model saves only its own
            // playlist.
            if (obj.Sender != Playlist || this._removing)
                return;
            await OnPropertyChanged();
        }

        public Playlist Playlist { get; set; }

        public string? Name
        {
            get { return Playlist.Name; }

            set
            {
                Playlist.Name = value;
                this.RaisePropertyChanged(() => Name);
            }
        }

        async Task OnPropertyChanged()
        {
            await DeviceManagerService.DeviceContext.State.UpdateResourcesPlaylistsAsync();
            await DeviceManagerService.DeviceContext.State.PlaylistSaveAsync(Playlist);
        }

        public string? Slot
        {
            get { return Playlist.Slot; }

            set
            {
                Playlist.Slot = value;
                this.RaisePropertyChanged(() => Slot);
            }
        }

        public int Number
        {
            get { return Playlist.Number; }
        }

        public Resolution Resolution
        {
            get { return Playlist.Resolution; }
        }

        public bool IsPlaylistEmpty
        {
            // A playlist counts as empty only with no name and the NULL slot; one with a slot but
            // no name can still be removed if the device allows playlist management.
            get { return string.IsNullOrEmpty(Playlist.Name) && Playlist.Slot == DeviceModel.NULL; }
        }

        public bool CanRemovePlaylist
        {
            get
            {
                return !IsPlaylistEmpty && DeviceManagerService.DeviceContext.State.CanManagePlaylists;
            }
        }

        public bool CanEditPlaylist => CanRemovePlaylist;

        [WCCommand(nameof(RemovePlaylistAction), nameof(CanRemovePlaylist))]
        public async Task RemovePlaylistAction()
        {
            UsageReporting.ReportUsage("PlaylistSettings_PlaylistRemove", $"{Name} {Slot}");

            var dialogSettings = new DialogSettings { AffirmativeButtonText = "Yes, remove playlist" };
            if (await InteractionService.ShowContentDialogAsync(LocalStrings.Playlist_Remove_Warning_Header, string.Format(LocalStrings.Playlist_Remove_Warning, Name), MessageDialogOptions.DestructiveAffirmativeAndNegative, dialogSettings) == MessageDialogButtons.Affirmative)
            {
                UsageReporting.ReportUsage("PlaylistSettings_PlaylistRemove_Remove", $"{Name} {Slot}");
                await RemovePlaylist(true);
            }
            else
            {
                UsageReporting.ReportUsage("PlaylistSettings_PlaylistRemove_Cancel", $"{Name} {Slot}");
            }
        }

        /// <summary>
        /// The finally block resets the flag and raises every property changed even when removal
        /// throws, so bindings re-read Name, Slot and the Can properties.
        /// </summary>
        public async Task RemovePlaylist(bool saveChanges)
        {
            try
            {
                this._removing = true;
                await DeviceManagerService.DeviceContext.State.PlaylistRemoveAsync(Playlist);
                // RemovePlaylistAction passes true, so a confirmed removal is followed by a save
                // of the same Playlist object.
                if (saveChanges)
                {
                    await DeviceManagerService.DeviceContext.State.PlaylistSaveAsync(Playlist);
                }
            }
            finally
            {
                this._removing = false;
                this.RaiseAllPropertiesChanged();
            }
        }
    }
}
