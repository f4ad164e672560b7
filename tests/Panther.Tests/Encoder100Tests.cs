using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Device;
using Encoder100StandIn;
using Garvevik.Types;
using Microsoft.AspNetCore.Builder;
using MvvmCross;
using Panther.Core;
using Panther.Core.Configurations;
using Panther.Core.Devices;
using Panther.Core.Model;
using Panther.Core.Model.Cards;
using Panther.Core.Model.Playlists;
using Panther.Core.Networking;
using Panther.Core.Providers;
using Panther.Core.Services;
using Panther.Core.ViewModels.Dialogs;
using Panther.Core.ViewModels.Dialogs.Mediabrowser.MediaProviderViewModels;
using Panther.Core.ViewModels.Dialogs.Playlists.MediaBrowser.MediaItemViewModels;
using Panther.Core.ViewModels.Settings;
using Panther.Core.ViewModels.Settings.CardConfiguration;
using Panther.WPF.Networking;
using Panther.WPF.Services;
using SV2Client;
using Xunit;
using static Panther.Tests.TestProgram;

namespace Panther.Tests
{
    /// <summary>
    /// Encoder100 units: the stand-in (stubs/Encoder100) served in-process on a free loopback port, reached by the
    /// program's view models (joined as the core App and Setup join them) and, for the client's own rules, by SV2Client.
    /// </summary>
    [Collection("Mvx.IoCProvider")]
    public sealed class Encoder100Tests : IAsyncLifetime
    {
        private const string Serial = "E100-TEST";
        // The unit's factory password, which Encoder100Service replaces with its own on first contact.
        private const string AccessCode = "<DEFAULT_DEVICE_PASSWORD>";

        private readonly ConcurrentQueue<UnitProgressSnapshot> _reports = new ConcurrentQueue<UnitProgressSnapshot>();
        private readonly TestInteractionService _user = new TestInteractionService();
        private WebApplication _host;
        private Uri _uri;

        public async Task InitializeAsync()
        {
            _host = await UnitServer.StartAsync(0, new EncoderUnit(Serial, "Lobby", AccessCode));
            _uri = new Uri(_host.Urls.First());
            UnitAccess.Instance.GarvevikPassword = AccessCode;
            UnitAccess.Instance.Monitor.RegisterProgress(new Progress<UnitProgressSnapshot>(_reports.Enqueue));
        }

        public async Task DisposeAsync()
        {
            UnitAccess.Instance.Dispose();
            await _host.DisposeAsync();
        }

        private static UnitAccess Access => UnitAccess.Instance;

        /// <summary>
        /// Manage: the settings dialog's Apply sends the name and the low-bandwidth profile; its Reboot then restarts
        /// the unit, which the next poll sees as a new boot with those settings; the dialog closes with the unit marked
        /// not accessible. (The dialog gives the unit 10 s to restart.)
        /// </summary>
        [Fact]
        public async Task ManageEncoder100_ApplySendsTheSettingsAndRebootRestartsTheUnit()
        {
            var item = await FindUnitAsync();
            var bootMark = ((ContextData)(await WaitForAsync((u, c) => c?.General != null)).Context).General.BootMark;
            ManageEncoder100DialogViewModel dialog = null;
            _user.OnDialog = d =>
            {
                dialog = (ManageEncoder100DialogViewModel)d;
                dialog.Name = "Stage";
                dialog.EncodeProfile = Encoder100Profiles.LowBandwidth;
            };
            _user.OnDialogAsync = async _ =>
            {
                // The program's own password replaces the factory one when settings are first sent.
                await dialog.Apply();
                await dialog.RebootDevice();
            };

            await item.ManageDevice();

            Assert.True(dialog.SettingsAppliedSuccess);
            Assert.False(dialog.Encoder.IsAccessible);
            await WaitForAsync((u, c) => c.General.BootMark == bootMark + 1 && c.Settings.FriendlyName == "Stage"
                && ((EncoderSettingsData)c.Settings).EncodingData.TargetBitrate == 5000 && ((EncoderSettingsData)c.Settings).EncodingData.RateControl.AllowFrameSkipping);
        }

        /// <summary>
        /// Start and stop: the listed unit's commands, also after "Refresh encoders", change its state, seen by the
        /// program with the bitrate it streams at.
        /// </summary>
        [Fact]
        public async Task Encoder100Item_StartAndStopEncoding()
        {
            var item = await FindUnitAsync();
            var encoder = item.Item.Encoder;
            await Mvx.IoCProvider.Resolve<IEncoder100Service>().RefreshMonitorService();

            await item.StartEncoding();
            await Until(() => encoder.State == Encoder100EncoderState.Encoding && encoder.Bitrate == 25000 * 1000L);
            Assert.True(item.CanStopEncoding);

            await item.StopEncoding();
            await Until(() => encoder.State == Encoder100EncoderState.Ready);
            Assert.Equal(-1, encoder.Bitrate);
        }

        /// <summary>
        /// Add to the queue: in the playlist dialog of a media input (a VPS10 with a media card in slot 3, connected
        /// to the stand-in unit with that card), the encoder found under IP streams goes into the channel's play queue.
        /// </summary>
        [Fact]
        public async Task Encoder100Item_UnicastAddToQueue_PutsTheStreamInThePlayQueue()
        {
            using var server = new TcpLineServer(new Unit(new UnitOptions { MediaSlot = 3 }), IPAddress.Loopback, 0);
            server.Start();
            await JoinProgramAsync();
            Mvx.IoCProvider.RegisterSingleton<IEthernetConnection>(new EthernetConnection("127.0.0.1", server.Port));
            var configuration = (DeviceConfiguration)new VPS10ConfigurationFactory().Create();
            foreach (var (number, card) in new[] { (1, HDMI4K4InputCard.CardTypeID), (2, HDMI4K4OutputCard.CardTypeID), (3, Media4KInputCard.CardTypeID) })
            {
                var slot = configuration.Slots.First(s => s.Number == number);
                slot.Card = new CardFactory().Create(configuration.ModelBuilder, card, new { configuration, slot });
            }
            Mvx.IoCProvider.Resolve<IProductService>().SetupFor(configuration.SystemSettings.ModelNumber);
            configuration.LoadingComplete();
            await Mvx.IoCProvider.Resolve<IConfigurationService>().LoadAsync(configuration);
            var devices = Mvx.IoCProvider.Resolve<IDeviceManagerService>();
            devices.DeviceContext.Device.Configuration = configuration;
            await devices.ConnectAsync(UnitHost, "admin", "admin", false);
            var dialog = ObjectCreator.CreateAndStart<ManagePlaylistsDialogViewModel>(configuration.Slots.First(s => s.Number == 3).Card.GetConnectors().First());
            var ipStreams = dialog.MediaBrowser.ProvidersViewModels.OfType<IPStreamsMediaProviderViewModel>().Single();
            dialog.MediaBrowser.SelectedItem = ipStreams;
            var item = await FindAsync(ipStreams);

            item.UnicastAddToQueue();

            await Until(() => dialog.ActiveQueueViewModel.ActiveQueue.Items.Any());
            var queued = Assert.Single(dialog.ActiveQueueViewModel.ActiveQueue.Items);
            Assert.Equal((ActiveItemType.Encoder100, "Lobby", item.Item.Encoder.URL), (queued.ActiveItemType, queued.Name, queued.Path));
        }

        [Fact]
        public async Task AddressWhereNothingAnswersIsNotAdded()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            Assert.False(await Access.Monitor.TryAddUnitAsync(UnitURN.Garvevik1, new Uri($"https://127.0.0.1:{port}"), CancellationToken.None));
            Assert.Empty(Access.Monitor.Units);
        }

        /// <summary>
        /// A mistyped address in the "find encoder by IP address" dialog is not found; the search reports false.
        /// </summary>
        [Fact]
        public async Task MistypedAddressIsNotFound()
        {
            await JoinProgramAsync();

            Assert.False(await Mvx.IoCProvider.Resolve<IEncoder100Service>().FindByIpAddress("127.0.0.1:80a"));
        }

        [Fact]
        public async Task UnitThatStopsAnsweringTurnsUnresponsive()
        {
            await AddAndMonitorAsync();

            await _host.StopAsync();

            var unit = await WaitForAsync((u, c) => u.Responsiveness == UnitResponsiveness.Unresponsive);
            Assert.Equal("Lobby", ((ContextData)unit.Context).Settings.FriendlyName);
        }

        [Fact]
        public async Task RemovedUnitLeavesTheMonitor()
        {
            await AddAndMonitorAsync();

            await Access.Monitor.RemoveUnitAsync(Serial, CancellationToken.None);

            Assert.Empty(Access.Monitor.Units);
            await Until(() => _reports.Any(r => r.ProgressType == UnitSnapshotProgressType.Removed));
            Assert.False(_reports.Single(r => r.ProgressType == UnitSnapshotProgressType.Removed).Snapshot.IsPresent);
        }

        /// <summary>
        /// The IP streams settings page finds the unit by the address the user types ("127.0.0.1:port").
        /// </summary>
        private async Task<Encoder100MediaBrowserItemViewModel> FindUnitAsync()
        {
            await JoinProgramAsync();
            var page = ObjectCreator.CreateAndStart<IPStreamConfigurationViewModel>();
            page.NavigatingTo();
            return await FindAsync(page.IPStreamsMediaProviderViewModel);
        }

        private async Task<Encoder100MediaBrowserItemViewModel> FindAsync(IPStreamsMediaProviderViewModel ipStreams)
        {
            _user.OnDialog = d => ((FindEncoder100DialogViewModel)d).IPAddress = _uri.Authority;
            await ipStreams.FindEncoder100();

            await Until(() => ipStreams.Items.Any());
            return Assert.IsType<Encoder100MediaBrowserItemViewModel>(Assert.Single(ipStreams.Items));
        }

        /// <summary>
        /// The program as Setup joins it, with Panther.WPF's application service; the user is the test double.
        /// </summary>
        private async Task JoinProgramAsync()
        {
            var ioc = Join(_user);
            // The blank configuration the service starts with, loaded in the background.
            await Until(() => ioc.Resolve<IConfigurationService>().Configuration != null);
        }

        private async Task AddAndMonitorAsync()
        {
            Assert.True(await Access.Monitor.TryAddUnitAsync(UnitURN.Garvevik1, _uri, CancellationToken.None));
            await Access.StartMonitoringAsync(CancellationToken.None);
        }

        private static async Task<UnitSnapshot> WaitForAsync(Func<UnitSnapshot, ContextData, bool> condition)
        {
            UnitSnapshot unit = null;
            await Until(() => (unit = Access.Monitor.Units.SingleOrDefault()) != null && condition(unit, (ContextData)unit.Context));
            return unit;
        }
    }
}
