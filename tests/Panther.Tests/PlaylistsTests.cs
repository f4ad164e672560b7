using System.Net;
using Device;
using Encoder100StandIn;
using MvvmCross;
using Panther.Core.Model;
using Panther.Core.Model.DragAndDrop;
using Panther.Core.Model.Playlists;
using Panther.Core.Model.Playlists.MediaBrowser;
using Panther.Core.Networking;
using Panther.Core.Providers;
using Panther.Core.Resources;
using Panther.Core.Services;
using Panther.Core.ViewModels;
using Panther.Core.ViewModels.Dialogs;
using Panther.Core.ViewModels.Dialogs.Mediabrowser.MediaProviderViewModels;
using Panther.Core.ViewModels.Dialogs.Playlists.MediaBrowser.MediaItemViewModels;
using Panther.Core.ViewModels.Dialogs.Playlists.PlayerStates;
using Panther.WPF.Networking;
using SV2Client;
using Xunit;

namespace Panther.Tests
{
    /// <summary>
    /// Playlists, IP streams and the player in the manage-playlists dialog of a media input (ManagePlaylistsDialogViewModel),
    /// joined as the core App and the launcher's vendor join it, logged in to the stand-in unit (a VPS10 with a media card
    /// in slot 3) on loopback; the user is the test double.
    /// </summary>
    [Collection("Mvx.IoCProvider")]
    public class PlaylistsTests : IAsyncLifetime
    {
        private readonly Unit _unit = new(new UnitOptions { MediaSlot = 3 });
        private readonly TcpLineServer _server;
        private readonly TestInteractionService _user = new();
        private ManagePlaylistsDialogViewModel _dialog;

        public PlaylistsTests()
        {
            _server = new TcpLineServer(_unit, IPAddress.Loopback, 0);
            _server.Start();
        }

        public Task InitializeAsync()
        {
            TestProgram.Join(_user, new TestPresenter(), new TestApplicationService());
            Mvx.IoCProvider.RegisterSingleton<IEthernetConnection>(new EthernetConnection("127.0.0.1", _server.Port));
            return Task.CompletedTask;
        }

        public Task DisposeAsync()
        {
            _server.Dispose();
            return Task.CompletedTask;
        }

        /// <summary>
        /// 14.1 playlists: a playlist added under Playlists is stored in the unit's first free playlist for the
        /// media card; a stream dropped on it is added and then removed again, it is renamed, and deleted.
        /// </summary>
        [Fact]
        public async Task Playlist_AddedEditedAndDeleted()
        {
            var (playlists, playlist) = await AddPlaylistWithStreamAsync("Morning");
            Assert.Equal(("Morning", "Slot3"), (_unit.Value("Playlists.Playlist1.Name"), _unit.Value("Playlists.Playlist1.Slot")));
            Assert.StartsWith("1,\"Lobby\"", UnitValues("Playlists.Playlist1.Items").Single());

            playlist.SelectedItem = playlist.Item.Item.Items.Single();
            await playlist.PlaylistRemoveItem();
            _user.OnDialog = d => ((AddEditPlaylistDialogViewModel)d).Name = "Evening";
            await playlist.PlaylistEdit();
            await TestProgram.Until(() => _unit.Value("Playlists.Playlist1.Name") == "Evening");
            Assert.Empty(UnitValues("Playlists.Playlist1.Items"));

            await playlist.PlaylistRemove();
            await TestProgram.Until(() => playlists.Items.Count == 0);
            Assert.Equal(("", "NULL"), (_unit.Value("Playlists.Playlist1.Name"), _unit.Value("Playlists.Playlist1.Slot")));
        }

        /// <summary>
        /// 14.1 playlists: a stored playlist loaded and played goes into the channel's play queue, which plays.
        /// </summary>
        [Fact]
        public async Task Playlist_LoadAndPlay_FillsThePlayQueueWhichPlays()
        {
            var (_, playlist) = await AddPlaylistWithStreamAsync("Morning");
            var queue = _dialog.ActiveQueueViewModel;

            await playlist.PlaylistLoadAndPlay();

            await TestProgram.Until(() => queue.PlayerContext.PlayerState == PlayerState.Playing);
            Assert.Equal("Lobby", Assert.Single(queue.ActiveQueue.Items).Name);
            Assert.Equal(("Playing", "()"), (_unit.Value("Slot3.In1.ActiveQueue.Status"), _unit.Value("Slot3.In1.ActiveQueue.Play")));
        }

        /// <summary>
        /// 14.1 IP streams: a saved IP stream's new name and address are stored on the unit; deleted, it leaves the
        /// list and frees its slot on the unit.
        /// </summary>
        [Fact]
        public async Task IPStream_EditedAndDeleted()
        {
            await OpenDialogAsync();
            var streams = await AddStreamAsync("Lobby", "rtsp://127.0.0.1/lobby");
            var stream = Assert.IsType<IPStreamMediaBrowserItemViewModel>(streams.SelectedItem);

            _user.OnDialog = d => ((AddEditIPStreamDialogViewModel)d).Name = "Foyer";
            _user.OnDialog += d => ((AddEditIPStreamDialogViewModel)d).URL = "rtsp://127.0.0.1/foyer";
            await stream.EditItem();
            await TestProgram.Until(() => _unit.Value("IPStreams.Stream1.Name") == "Foyer" && _unit.Value("IPStreams.Stream1.URL") == "rtsp://127.0.0.1/foyer");

            await stream.RemoveItem();
            await TestProgram.Until(() => !streams.Items.Contains(stream));
            await TestProgram.Until(() => _unit.Value("IPStreams.Stream1.Name") == "");
        }

        /// <summary>
        /// 14.2 add to a playlist: the encoder found under IP streams is added to the playlist selected under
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
                _user.OnDialog = d => ((FindEncoder100DialogViewModel)d).IPAddress = new Uri(host.Urls.First()).Authority;
                await streams.FindEncoder100();
                await TestProgram.Until(() => streams.Items.OfType<Encoder100MediaBrowserItemViewModel>().Any());

                streams.Items.OfType<Encoder100MediaBrowserItemViewModel>().Single().UnicastAddToPlaylist();

                var playlist = ((PlaylistMediaBrowserItemViewModel)playlists.SelectedItem).Item.Item;
                await TestProgram.Until(() => playlist.Items.Count == 1);
                Assert.Equal("Stage", playlist.Items.Single().Name);
                Assert.StartsWith($"{(int)ActiveItemType.Encoder100},\"Stage\"", UnitValues("Playlists.Playlist1.Items").Single());
            }
            finally
            {
                UnitAccess.Instance.Dispose();
                await host.DisposeAsync();
            }
        }

        /// <summary>
        /// 14.1 player status: the play queue's Stop leaves the player stopping until the unit reports it idle.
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

            await TestProgram.Until(() => queue.PlayerContext.PlayerState == PlayerState.Idle);
            Assert.Equal((PlayerStatus.Idle, "Idle"), (queue.ActiveQueue.Status, _unit.Value("Slot3.In1.ActiveQueue.Status")));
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

            _user.Answer = MessageDialogButtons.Negative;
            await playlist.PlaylistLoad();
            Assert.Equal(string.Format(LocalStrings.Playlist_LoadPlaylist_Warning_Header, "Slot3.In1"), _user.LastDialogTitle);
            Assert.StartsWith("1,\"Roof\"", UnitValues("Slot3.In1.QueueItems").Single());

            _user.Answer = MessageDialogButtons.Affirmative;
            await playlist.PlaylistLoad();
            await TestProgram.Until(() => queue.ActiveQueue.Items.SingleOrDefault()?.Name == "Lobby");
        }

        #region Helpers

        private T Provider<T>() => _dialog.MediaBrowser.ProvidersViewModels.OfType<T>().Single();

        private List<string> UnitValues(string path)
        {
            lock (_unit.Lock)
            {
                return _unit.State.Find(path).Children.Select(c => c.Value).ToList();
            }
        }

        /// <summary>
        /// Logs in, reads the unit's configuration and opens the dialog of the media card's first player.
        /// </summary>
        private async Task OpenDialogAsync()
        {
            await TestProgram.LogInAsync("admin");
            await ObjectCreator.CreateAndStart<ConnectToDeviceDialogViewModel>().ReadAsync();
            var configuration = Mvx.IoCProvider.Resolve<IConfigurationService>().Configuration;
            var channel = (Media4KInputConnector)configuration.Slots.Single(s => s.Number == 3).Card.GetConnectors().First();
            _dialog = ObjectCreator.CreateAndStart<ManagePlaylistsDialogViewModel>(new { channel });
        }

        private async Task<IPStreamsMediaProviderViewModel> AddStreamAsync(string name, string url)
        {
            var streams = Provider<IPStreamsMediaProviderViewModel>();
            _dialog.MediaBrowser.SelectedItem = streams;
            _user.OnDialog = d => ((AddEditIPStreamDialogViewModel)d).Name = name;
            _user.OnDialog += d => ((AddEditIPStreamDialogViewModel)d).URL = url;
            await streams.AddIPStream();
            return streams;
        }

        private async Task<PlaylistsMediaProviderViewModel> AddPlaylistAsync(string name)
        {
            var playlists = Provider<PlaylistsMediaProviderViewModel>();
            _dialog.MediaBrowser.SelectedItem = playlists;
            _user.OnDialog = d => ((AddEditPlaylistDialogViewModel)d).Name = name;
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
            await TestProgram.Until(() => playlist.Item.Item.Items.Count == 1);
            return (playlists, playlist);
        }

        private async Task DropIntoQueueAsync()
        {
            var queue = _dialog.ActiveQueueViewModel;
            var stream = (IPlaylistDroppableItem)Provider<IPStreamsMediaProviderViewModel>().SelectedItem;
            queue.PreviewDropCommand.Execute(new ActiveQueueDropContext { ActiveQueueItem = stream, InsertIndex = queue.ActiveQueue.Items.Count, PlaylistItemDragBehviour = PlaylistItemDragBehviour.Insert });
            await TestProgram.Until(() => queue.ActiveQueue.Items.Count == 1);
        }

        #endregion
    }
}
