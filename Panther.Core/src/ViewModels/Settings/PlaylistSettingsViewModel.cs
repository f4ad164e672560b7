/*
 * Builds the rows of the playlist settings page each time it is shown and empties them again on
 * leave. When the configuration holds no playlists, MaxPlaylists blank placeholders numbered from
 * 1 are created; otherwise each saved playlist is wrapped as it stands. The full names of slots
 * carrying a Media4KInputCard are gathered alongside, and the derived counts are re-announced once
 * the rows exist. RemoveAllPlaylists asks for confirmation, then removes each non-empty playlist
 * before clearing the device's saved playlists in a single call.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Panther.Core.Model;
using Panther.Core.Providers;
using Panther.Core.Resources;
using Panther.Core.ViewModels.Dialogs;
using Panther.Core.ViewModels.Dialogs.Playlists;

namespace Panther.Core.ViewModels.Settings
{
    public class PlaylistSettingsViewModel : BaseSettingsPageViewModel
    {
        private ObservableCollection<PlaylistViewModel> _playlists = new ObservableCollection<PlaylistViewModel>();
        private List<string> _avipSlots;
        public ObservableCollection<PlaylistViewModel> Playlists => _playlists;
        public List<string> AvipSlots => _avipSlots;
        public int TotalPlaylists => 20;
        /// <summary>
        /// A playlist counts as used when its name isn't empty or its slot differs from
        /// DeviceModel.NULL; either one is enough.
        /// </summary>
        public int TotalUsedPlaylists => Playlists.Count(p => p.Playlist.Name != string.Empty || p.Playlist.Slot != DeviceModel.NULL);
        /// <summary>
        /// Fixed total of 20 minus the used count, so 5 used rows gives 15; the result isn't
        /// clamped at zero.
        /// </summary>
        public int TotalFreePlaylists => TotalPlaylists - TotalUsedPlaylists;
        public bool CanManagePlaylists => DeviceManagerService.DeviceContext.State.CanManagePlaylists;

        protected override void OnNavigatingTo()
        {
            // A fresh list on every visit; OnNavigatingFrom sets it to null, so AvipSlots is null
            // between visits.
            _avipSlots = new List<string>();

            // With no saved playlists, a placeholder row is built for every position, e.g.
            // MaxPlaylists 3 gives rows numbered 1, 2 and 3.
            if (ConfigurationService.Configuration.Resources.Playlists.Count == 0)
            {
                for (int i = 1; i <= ConfigurationService.Configuration.SystemSettings.MaxPlaylists; i++)
                {

                    Playlist playlist = ObjectCreator.Create<Playlist>(new { configuration = ConfigurationService.Configuration, number = i });
                    playlist.Number = i;
                    Playlists.Add(ObjectCreator.Create<PlaylistViewModel>(new { playlist = playlist }));
                }
            }
            else
            {
                foreach (Playlist playlist in ConfigurationService.Configuration.Resources.Playlists)
                {
                    Playlists.Add(ObjectCreator.Create<PlaylistViewModel>(new { playlist = playlist }));
                }
            }

            // Only slots whose card is a Media4KInputCard are offered, listed by full name.
            foreach (Slot slot in ConfigurationService.Configuration.Slots.Where(s => s.Card is Media4KInputCard))
            {
                _avipSlots.Add(slot.FullName);
            }

            // The counts are computed and the slot list is a plain field, so bindings only see
            // them after these notifications.
            this.RaisePropertyChanged(nameof(TotalUsedPlaylists));
            this.RaisePropertyChanged(nameof(TotalFreePlaylists));
            this.RaisePropertyChanged(nameof(AvipSlots));
        }

        protected override void OnNavigatingFrom()
        {
            _avipSlots = null;
            // Rows are rebuilt on every visit, so clearing here keeps them from doubling on the
            // next one.
            _playlists.Clear();
        }

        #region Commands

        public bool CanRemoveAllPlaylists => DeviceManagerService.DeviceContext.State.CanManagePlaylists;

        [WCCommand(nameof(RemoveAllPlaylists), nameof(CanRemoveAllPlaylists))]
        public async System.Threading.Tasks.Task RemoveAllPlaylists()
        {
            UsageReporting.ReportUsage("Settings_Playlists_RemoveAllPlaylists");

            DialogSettings dialogSettings = new DialogSettings();
            dialogSettings.AffirmativeButtonText = "Yes, remove all playlists";

            MessageDialogButtons result = await InteractionService.ShowContentDialogAsync(LocalStrings.Playlist_Remove_All_Warning_Header, LocalStrings.Playlist_Remove_All_Warning, MessageDialogOptions.DestructiveAffirmativeAndNegative, dialogSettings);
            if (result == MessageDialogButtons.Affirmative)
            {
                UsageReporting.ReportUsage("Settings_Playlists_RemoveAllPlaylists_Remove");
                // Each non-empty playlist is removed with saveChanges false, and a single
                // device-wide clear follows the loop.
                foreach (PlaylistViewModel playlist in Playlists)
                {
                    if (!playlist.IsPlaylistEmpty)
                    {
                        await playlist.RemovePlaylist(saveChanges: false);
                    }
                }
                await DeviceManagerService.DeviceContext.State.ClearSavedPlaylistsAsync();
            }
            else
            {
                UsageReporting.ReportUsage("Settings_Playlists_RemoveAllPlaylists_Cancel");
            }
        }
        #endregion
    }
}
