using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Encoder100StandIn;
using Garvevik.Types;
using Microsoft.AspNetCore.Builder;
using SV2Client;
using Xunit;

namespace Panther.Tests
{
    /// <summary>
    /// SV2Client against the stand-in unit (stubs/Encoder100) served in-process on a free loopback port.
    /// </summary>
    public sealed class Encoder100Tests : IAsyncLifetime
    {
        private const string Serial = "E100-TEST";
        private const string AccessCode = "factory";

        private readonly ConcurrentQueue<UnitProgressSnapshot> _reports = new ConcurrentQueue<UnitProgressSnapshot>();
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

        private async Task AddAndMonitorAsync()
        {
            Assert.True(await Access.Monitor.TryAddUnitAsync(UnitURN.Garvevik1, _uri, CancellationToken.None));
            await Access.StartMonitoringAsync(CancellationToken.None);
        }

        private static async Task<UnitSnapshot> WaitForAsync(Func<UnitSnapshot, ContextData, bool> condition)
        {
            for (var i = 0; i < 100; i++)
            {
                var unit = Access.Monitor.Units.SingleOrDefault();
                if (unit != null && condition(unit, (ContextData)unit.Context))
                {
                    return unit;
                }
                await Task.Delay(100);
            }
            throw new TimeoutException("The monitor never saw the unit in the expected state.");
        }

        private static async Task<ResultCollection> SendAsync(UnitSnapshot unit, Action<EncoderSettingsData> change)
        {
            var settings = (EncoderSettingsData)((ContextData)unit.Context).Settings.DeepClone();
            change(settings);
            var (results, _) = await Access.GarvevikController.SetSettingsAsync(unit.Uuid, unit.Uri, settings, CancellationToken.None);
            return results;
        }

        [Fact]
        public async Task AddedUnitCarriesItsNameBitrateAndState()
        {
            Assert.True(await Access.Monitor.TryAddUnitAsync(UnitURN.Garvevik1, _uri, CancellationToken.None));

            var unit = Assert.Single(Access.Monitor.Units);
            Assert.Equal(Serial, unit.Uuid);
            Assert.Equal(UnitCapabilities.Encoder, unit.Capabilities);
            Assert.True(unit.IsPresent);
            Assert.Equal(UnitResponsiveness.Responsive, unit.Responsiveness);
            var context = Assert.IsType<ContextData>(unit.Context);
            var settings = Assert.IsType<EncoderSettingsData>(context.Settings);
            Assert.Equal("Lobby", settings.FriendlyName);
            Assert.Equal(25000, settings.EncodingData.TargetBitrate);
            Assert.Equal(EncoderState.Ready, Assert.IsType<EncoderInfoData>(context.Info).State);
            await WaitForReportsAsync(UnitSnapshotProgressType.Added, UnitSnapshotProgressType.Updated);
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

        [Fact]
        public async Task SettingsSentThroughTheControllerAreReadBackByTheNextPoll()
        {
            await AddAndMonitorAsync();
            var unit = Access.Monitor.Units.Single();

            var results = await SendAsync(unit, s =>
            {
                s.FriendlyName = "Stage";
                s.EncodingData.TargetBitrate = 5000;
            });

            Assert.True(results.IsCompleteSuccess());
            await WaitForAsync((u, c) => c.Settings.FriendlyName == "Stage" && ((EncoderSettingsData)c.Settings).EncodingData.TargetBitrate == 5000);
        }

        [Fact]
        public async Task StartAndStopChangeTheUnitsState()
        {
            await AddAndMonitorAsync();

            Assert.True((await SendAsync(Access.Monitor.Units.Single(), s => s.Action = StreamAction.Start)).IsCompleteSuccess());
            var encoding = await WaitForAsync((u, c) => ((EncoderInfoData)c.Info).State == EncoderState.Encoding);
            var statistics = (EncoderStatistics)((ContextData)encoding.Context).Statistics.Last();
            Assert.Equal(25000 * 1000L, statistics.StreamStatistics.BitCountInLastSecond);

            Assert.True((await SendAsync(encoding, s => s.Action = StreamAction.Stop)).IsCompleteSuccess());
            await WaitForAsync((u, c) => ((EncoderInfoData)c.Info).State == EncoderState.Ready);
        }

        /// <summary>
        /// The first contact of Encoder100Service: the client's password is not yet the unit's, so it
        /// is not admin and is refused, until it sets its password with the factory one.
        /// </summary>
        [Fact]
        public async Task WrongPasswordIsRefusedUntilTheAccessCodeIsChanged()
        {
            await AddAndMonitorAsync();
            var unit = Access.Monitor.Units.Single();
            Access.GarvevikPassword = "chosen";

            Assert.False((await Access.GarvevikController.GetUserPrivilegesAsync(unit.Uuid, unit.Uri, CancellationToken.None)).IsAdmin);
            var refused = await SendAsync(unit, s => s.FriendlyName = "Refused");
            Assert.False(refused.IsCompleteSuccess());
            Assert.Equal(ResultSource.NotAuthenticated, refused.Single().Source);

            Assert.True((await Access.GarvevikController.ChangeDevicePasswordAsync(unit.Uuid, unit.Uri, AccessCode, "chosen", CancellationToken.None)).IsSuccess);
            Assert.True((await Access.GarvevikController.GetUserPrivilegesAsync(unit.Uuid, unit.Uri, CancellationToken.None)).IsAdmin);
            Assert.True((await SendAsync(unit, s => s.FriendlyName = "Accepted")).IsCompleteSuccess());
        }

        [Fact]
        public async Task RebootIsSeenAsANewBootByTheNextPoll()
        {
            await AddAndMonitorAsync();
            var unit = Access.Monitor.Units.Single();
            var bootMark = ((ContextData)unit.Context).General.BootMark;

            Assert.True((await Access.GarvevikController.RebootAsync(unit.Uuid, unit.Uri, CancellationToken.None)).IsSuccess);

            await WaitForAsync((u, c) => c.General.BootMark == bootMark + 1);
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
            await WaitForReportsAsync(UnitSnapshotProgressType.Removed);
            Assert.False(_reports.Single(r => r.ProgressType == UnitSnapshotProgressType.Removed).Snapshot.IsPresent);
        }

        private async Task WaitForReportsAsync(params UnitSnapshotProgressType[] progressTypes)
        {
            for (var i = 0; i < 50 && !progressTypes.All(t => _reports.Any(r => r.ProgressType == t)); i++)
            {
                await Task.Delay(100);
            }
            Assert.All(progressTypes, t => Assert.Contains(_reports, r => r.ProgressType == t));
        }
    }
}
