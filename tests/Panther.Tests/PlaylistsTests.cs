using Device;
using Encoder100StandIn;
using Panther.Core.Model;
using Panther.Core.Model.DragAndDrop;
using Panther.Core.Model.Playlists;
using Panther.Core.Providers;
using Panther.Core.Resources;
using Panther.Core.ViewModels;
using Panther.Core.ViewModels.Dialogs;
using Panther.Core.ViewModels.Dialogs.Mediabrowser.MediaProviderViewModels;
using Panther.Core.ViewModels.Dialogs.Playlists.MediaBrowser.MediaItemViewModels;
using Panther.Core.ViewModels.Dialogs.Playlists.PlayerStates;
using SV2Client;
using Xunit;
using static Panther.Tests.TestProgram;

namespace Panther.Tests
{
    /// <summary>
    /// Playlists, IP streams and the player in the manage-playlists dialog of a media input (ManagePlaylistsDialogViewModel),
    /// and the settings pages of playlists and IP streams, joined as the core App and the launcher's vendor join it, logged in to the stand-in unit (a VPS10 with a media card
    /// in slot 3) on loopback; the user is the test double.
    /// </summary>
    [Collection("Mvx.IoCProvider")]
    public class PlaylistsTests : DeviceTestBase
    {
        private ManagePlaylistsDialogViewModel _dialog;

        public PlaylistsTests() : base(new UnitOptions { MediaSlot = 3 })
        {
        }

        /// <summary>
        /// Playlists: a playlist added under Playlists is stored in the unit's first free playlist for the
        /// media card; a stream dropped on it is added and then removed again, it is renamed, and deleted.
        /// </summary>
        [Fact]
        public async Task Playlist_AddedEditedAndDeleted()
        {
            var (playlists, playlist) = await AddPlaylistWithStreamAsync("Morning");
            Assert.Equal(("Morning", "Slot3"), (Unit.Value("Playlists.Playlist1.Name"), Unit.Value("Playlists.Playlist1.Slot")));
            Assert.StartsWith("1,\"Lobby\"", Unit.Values("Playlists.Playlist1.Items").Single());

            playlist.SelectedItem = playlist.Item.Item.Items.Single();
            await playlist.PlaylistRemoveItem();
            User.OnDialog = d => ((AddEditPlaylistDialogViewModel)d).Name = "Evening";
            await playlist.PlaylistEdit();
            await Until(() => Unit.Value("Playlists.Playlist1.Name") == "Evening");
            Assert.Empty(Unit.Values("Playlists.Playlist1.Items"));

            await playlist.PlaylistRemove();
            await Until(() => playlists.Items.Count == 0);
            Assert.Equal(("", "NULL"), (Unit.Value("Playlists.Playlist1.Name"), Unit.Value("Playlists.Playlist1.Slot")));
        }

        /// <summary>
        /// Playlists: a stored playlist loaded and played goes into the channel's play queue, which plays.
        /// </summary>
        [Fact]
        public async Task Playlist_LoadAndPlay_FillsThePlayQueueWhichPlays()
        {
            var (_, playlist) = await AddPlaylistWithStreamAsync("Morning");
            var queue = _dialog.ActiveQueueViewModel;

            await playlist.PlaylistLoadAndPlay();

            await Until(() => queue.PlayerContext.PlayerState == PlayerState.Playing);
            Assert.Equal("Lobby", Assert.Single(queue.ActiveQueue.Items).Name);
            Assert.Equal(("Playing", "()"), (Unit.Value("Slot3.In1.ActiveQueue.Status"), Unit.Value("Slot3.In1.ActiveQueue.Play")));
        }

        /// <summary>
        /// IP streams: a saved IP stream's new name and address are stored on the unit; deleted, it leaves the
        /// list and frees its slot on the unit.
        /// </summary>
        [Fact]
        public async Task IPStream_EditedAndDeleted()
        {
            await OpenDialogAsync();
            var streams = await AddStreamAsync("Lobby", "rtsp://127.0.0.1/lobby");
            var stream = Assert.IsType<IPStreamMediaBrowserItemViewModel>(streams.SelectedItem);

            User.OnDialog = d => ((AddEditIPStreamDialogViewModel)d).Name = "Foyer";
            User.OnDialog += d => ((AddEditIPStreamDialogViewModel)d).URL = "rtsp://127.0.0.1/foyer";
            await stream.EditItem();
            await Until(() => Unit.Value("IPStreams.Stream1.Name") == "Foyer" && Unit.Value("IPStreams.Stream1.URL") == "rtsp://127.0.0.1/foyer");

            await stream.RemoveItem();
            await Until(() => !streams.Items.Contains(stream));
            await Until(() => Unit.Value("IPStreams.Stream1.Name") == "");
        }

        /// <summary>
        /// Add to a playlist: the encoder found under IP streams is added to the playlist selected under
        /// Playlists.
        /// </summary>
        [Fact]
        public async Task Encoder100_UnicastAddToPlaylist_PutsTheStreamInTheSelectedPlaylist()
        {
            var host = await UnitServer.StartAsync(0, new EncoderUnit("E100-TEST", "Stage", "<DEFAULT_DEVICE_PASSWORD>"));
            try
            {
                UnitAccess.Instance.GarvevikPassword = "<DEFAULT_DEVICE_PASSWORD>";
                await OpenDialogAsync();
                var playlists = await AddPlaylistAsync("Morning");
                var streams = Provider<IPStreamsMediaProviderViewModel>();
                _dialog.MediaBrowser.SelectedItem = streams;
                User.OnDialog = d => ((FindEncoder100DialogViewModel)d).IPAddress = new Uri(host.Urls.First()).Authority;
                await streams.FindEncoder100();
                await Until(() => streams.Items.OfType<Encoder100MediaBrowserItemViewModel>().Any());

                streams.Items.OfType<Encoder100MediaBrowserItemViewModel>().Single().UnicastAddToPlaylist();

                var playlist = ((PlaylistMediaBrowserItemViewModel)playlists.SelectedItem).Item.Item;
                await Until(() => playlist.Items.Count == 1);
                Assert.Equal("Stage", playlist.Items.Single().Name);
                Assert.StartsWith($"{(int)ActiveItemType.Encoder100},\"Stage\"", Unit.Values("Playlists.Playlist1.Items").Single());
            }
            finally
            {
                UnitAccess.Instance.Dispose();
                await host.DisposeAsync();
            }
        }

        /// <summary>
        /// Player status: the play queue's Stop leaves the player stopping until the unit reports it idle.
        /// </summary>
        [Fact]
        public async Task PlayQueue_Stop_ReachesIdleFromTheUnitsStatus()
        {
            await OpenDialogAsync();
            var queue = _dialog.ActiveQueueViewModel;
            await AddStreamAsync("Lobby", "rtsp://127.0.0.1/lobby");
            await DropIntoQueueAsync();
            await queue.ActiveQueuePlay();

            await queue.ActiveQueueStop();

            await Until(() => queue.PlayerContext.PlayerState == PlayerState.Idle);
            Assert.Equal((PlayerStatus.Idle, "Idle"), (queue.ActiveQueue.Status, Unit.Value("Slot3.In1.ActiveQueue.Status")));
        }

        /// <summary>
        /// A playlist loaded while the player is not idle replaces what it plays: the user is asked first, and "No" leaves
        /// the queue as it is.
        /// </summary>
        [Fact]
        public async Task PlaylistLoad_WhileThePlayerPlays_AsksFirst()
        {
            var (_, playlist) = await AddPlaylistWithStreamAsync("Morning");
            var queue = _dialog.ActiveQueueViewModel;
            await AddStreamAsync("Roof", "rtsp://127.0.0.1/roof");
            await DropIntoQueueAsync();
            await queue.ActiveQueuePlay();
            // The player's status comes with the unit's event.
            await Until(() => queue.ActiveQueue.Status == PlayerStatus.Playing);

            User.Answer = MessageDialogButtons.Negative;
            await playlist.PlaylistLoad();
            Assert.Equal(string.Format(LocalStrings.Playlist_LoadPlaylist_Warning_Header, "Slot3.In1"), User.LastDialogTitle);
            Assert.StartsWith("1,\"Roof\"", Unit.Values("Slot3.In1.QueueItems").Single());

            User.Answer = MessageDialogButtons.Affirmative;
            await playlist.PlaylistLoad();
            await Until(() => queue.ActiveQueue.Items.SingleOrDefault()?.Name == "Lobby");
        }

        /// <summary>
        /// Playlists settings (PlaylistSettingsViewModel, picked in the settings menu): the unit's playlists as read,
        /// the media card as the only source; one removed (and saved), then all removed and the unit's saved ones cleared.
        /// </summary>
        [Fact]
        public async Task Settings_PlaylistsListsTheUnitsPlaylistsAndRemovesThem()
        {
            lock (Unit.Lock)
            {
                // The unit lists an empty slot ahead of Morning's one stream.
                Unit.State.Find("Playlists.Playlist2.Items").Set("Item1", "NULL").Set("Item2", "1,\"Lobby\",\"rtsp://127.0.0.1/lobby\",0,0,0,0");
            }
            var page = (await ShowSettingsReadAsync(SettingTypes.Playlists, "Slot", ("Playlists.Playlist2", "Morning", "Slot3"), ("Playlists.Playlist5", "Evening", "Slot3"))).PlaylistSettingsViewModel;
            Assert.Equal((20, 2, "Slot3"), (page.Playlists.Count, page.TotalUsedPlaylists, Assert.Single(page.AvipSlots)));
            Assert.Equal("Lobby", Assert.Single(Configurations.Configuration.Resources.Playlists.Single(p => p.Name == "Morning").Items).Name);

            await page.Playlists.Single(p => p.Name == "Morning").RemovePlaylistAction();
            Assert.Equal(("", "NULL", "()"), (Unit.Value("Playlists.Playlist2.Name"), Unit.Value("Playlists.Playlist2.Slot"), Unit.Value("Playlists.Playlist2.Save")));

            await page.RemoveAllPlaylists();
            Assert.Equal(("", "()"), (Unit.Value("Playlists.Playlist5.Name"), Unit.Value("System.ClearSavedPlaylists")));
        }

        /// <summary>
        /// IP stream configuration (IPStreamConfigurationViewModel, picked in the settings menu): the unit's saved
        /// streams as read; all removed, their slots freed on the unit and its saved streams cleared.
        /// </summary>
        [Fact]
        public async Task Settings_IPStreamsListsTheUnitsStreamsAndRemovesThem()
        {
            var page = (await ShowSettingsReadAsync(SettingTypes.IPStreamConfiguration, "URL", ("IPStreams.Stream1", "Lobby", "rtsp://127.0.0.1/lobby"), ("IPStreams.Stream4", "Roof", "rtsp://127.0.0.1/roof"))).IPStreamConfigurationViewModel;
            var streams = page.IPStreamsMediaProviderViewModel;
            await Until(() => streams.Items.Count == 2);
            Assert.Equal(new[] { "Lobby", "Roof" }, streams.Items.Select(i => i.Item.Name));

            await page.RemoveAllIPStreams();

            Assert.True(page.IsRootEmpty);
            Assert.Equal(new[] { "", "", "()" }, new[] { "IPStreams.Stream1.Name", "IPStreams.Stream4.Name", "System.ClearSavedIPStreams" }.Select(Unit.Value));
        }

        #region Helpers

        private T Provider<T>() => _dialog.MediaBrowser.ProvidersViewModels.OfType<T>().Single();

        /// <summary>
        /// Gives the unit's items their name and one other property (a playlist's card, a stream's URL), logs in, reads the
        /// unit and shows the settings page picked.
        /// </summary>
        private async Task<SettingsPageViewModel> ShowSettingsReadAsync(SettingTypes page, string property, params (string Item, string Name, string Value)[] items)
        {
            lock (Unit.Lock)
            {
                foreach (var (item, name, value) in items)
                {
                    Unit.State.Find(item).Set("Name", name).Set(property, value);
                }
            }

            await ConnectAndReadAsync();
            return await ShowSettingsAsync(pick: page);
        }

        /// <summary>
        /// Logs in, reads the unit's configuration and opens the dialog of the media card's first player.
        /// </summary>
        private async Task OpenDialogAsync()
        {
            await ConnectAndReadAsync();
            var configuration = Configurations.Configuration;
            var channel = (Media4KInputConnector)configuration.Slots.Single(s => s.Number == 3).Card.GetConnectors().First();
            _dialog = ObjectCreator.CreateAndStart<ManagePlaylistsDialogViewModel>(new { channel });
        }

        private async Task<IPStreamsMediaProviderViewModel> AddStreamAsync(string name, string url)
        {
            var streams = Provider<IPStreamsMediaProviderViewModel>();
            _dialog.MediaBrowser.SelectedItem = streams;
            User.OnDialog = d => ((AddEditIPStreamDialogViewModel)d).Name = name;
            User.OnDialog += d => ((AddEditIPStreamDialogViewModel)d).URL = url;
            await streams.AddIPStream();
            return streams;
        }

        private async Task<PlaylistsMediaProviderViewModel> AddPlaylistAsync(string name)
        {
            var playlists = Provider<PlaylistsMediaProviderViewModel>();
            _dialog.MediaBrowser.SelectedItem = playlists;
            User.OnDialog = d => ((AddEditPlaylistDialogViewModel)d).Name = name;
            await playlists.AddPlaylist();
            return playlists;
        }

        /// <summary>
        /// A playlist added under Playlists with a saved stream ("Lobby") dropped on it.
        /// </summary>
        private async Task<(PlaylistsMediaProviderViewModel, PlaylistMediaBrowserItemViewModel)> AddPlaylistWithStreamAsync(string name)
        {
            await OpenDialogAsync();
            var streams = await AddStreamAsync("Lobby", "rtsp://127.0.0.1/lobby");
            var stream = (IPlaylistDroppableItem)streams.SelectedItem;
            var playlists = await AddPlaylistAsync(name);
            var playlist = Assert.IsType<PlaylistMediaBrowserItemViewModel>(playlists.SelectedItem);
            playlist.PreviewDropCommand.Execute(new ActiveQueueDropContext { ActiveQueueItem = stream, InsertIndex = 0, PlaylistItemDragBehviour = PlaylistItemDragBehviour.Insert });
            await Until(() => playlist.Item.Item.Items.Count == 1);
            return (playlists, playlist);
        }

        private async Task DropIntoQueueAsync()
        {
            var queue = _dialog.ActiveQueueViewModel;
            var stream = (IPlaylistDroppableItem)Provider<IPStreamsMediaProviderViewModel>().SelectedItem;
            queue.PreviewDropCommand.Execute(new ActiveQueueDropContext { ActiveQueueItem = stream, InsertIndex = queue.ActiveQueue.Items.Count, PlaylistItemDragBehviour = PlaylistItemDragBehviour.Insert });
            await Until(() => queue.ActiveQueue.Items.Count == 1);
        }

        #endregion
    }
}
