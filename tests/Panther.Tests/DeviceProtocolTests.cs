using System.Net;
using System.Net.Sockets;
using System.Text;
using Device;
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using Panther.Core.Contexts;
using Panther.Core.Contexts.DeviceStates;
using Panther.Core.Contexts.DeviceStates.Reasons;
using Panther.Core.Devices.Controllers;
using Panther.Core.Devices.Events;
using Panther.Core.Messaging;
using Panther.Core.Messaging.Errors;
using Panther.Core.Messaging.Messages;
using Panther.Core.Model;
using Panther.Core.Networking;
using Panther.Core.Services;
using Panther.WPF.Networking;
using Xunit;
using static Panther.Tests.TestProgram;

namespace Panther.Tests
{
    /// <summary>
    /// The program's device path (DeviceManagerService, DeviceContext, DeviceController, the
    /// MessageProcessor over 006's EthernetConnection) against the stand-in unit on a free
    /// loopback port.
    /// </summary>
    [Collection("Mvx.IoCProvider")]
    public class DeviceProtocolTests : IDisposable
    {
        private readonly Unit _unit = new(new UnitOptions { Model = "VPS10", Password = "secret" });
        private readonly TcpLineServer _server;

        public DeviceProtocolTests()
        {
            _server = new TcpLineServer(_unit, IPAddress.Loopback, 0);
            _server.Start();
        }

        public void Dispose()
        {
            _server.Dispose();
        }

        #region Through the program

        [Fact]
        public async Task ConnectAndLogIn()
        {
            var devices = StartProgram();

            await LogInAsync("secret");

            Assert.Equal(DeviceState.LoggedIn, devices.DeviceContext.DeviceState);
            Assert.Equal("admin", devices.DeviceContext.Device.LoggedInUser);
        }

        [Fact]
        public async Task WrongPasswordGivesTheInvalidPasswordReason()
        {
            var devices = StartProgram();

            await Assert.ThrowsAsync<InvalidUsernameOrPasswordException>(() => LogInAsync("wrong"));

            var state = Assert.IsType<DeviceDisconnectedWithReasonState>(devices.DeviceContext.State);
            Assert.IsType<InvalidUsernameOrPasswordReason>(state.Reason);
        }

        [Fact]
        public async Task PullFindsTheUnitsSlotsAndWindows()
        {
            var devices = StartProgram();
            await LogInAsync("secret");

            await devices.DeviceContext.State.PullAsync();

            var configuration = devices.DeviceContext.Device.Configuration;
            Assert.Equal(12, configuration.Slots.Count);
            Assert.IsType<HDMI4K4InputCard>(configuration.Slots.Single(s => s.Number == 1).Card);
            Assert.IsType<HDMI4K4OutputCard>(configuration.Slots.Single(s => s.Number == 2).Card);
            Assert.Equal(new[] { "Window1", "Window2" }, configuration.Windows.Select(w => w.FullName));
            Assert.Equal(2880, configuration.Windows[1].CenterX);
        }

        [Fact]
        public async Task ImmediateModeSendsAWindowChangeToTheUnit()
        {
            var devices = StartProgram();
            await LogInAsync("secret");
            await devices.DeviceContext.State.PullAsync();

            devices.DeviceContext.Device.Configuration.Windows.Single(w => w.FullName == "Window1").Rotation = 170;

            await Until(() => _unit.Value("Window1.Rotation") == "170");
        }

        [Fact]
        public async Task TakingAPresetCompletesOnTheUnitsEvent()
        {
            var devices = StartProgram();
            await LogInAsync("secret");
            await devices.DeviceContext.State.PullAsync();
            using var completed = new WaitForEvent<PresetCompleteMessage>(Mvx.IoCProvider.Resolve<IMvxMessenger>(), m => m.Number == 1);

            await devices.DeviceContext.State.TakePresetAsync(devices.DeviceContext.Device.Configuration.Storyboards.Single(s => s.Number == 1));

            Assert.Equal("1", _unit.Value("Preset.Current"));
            Assert.Equal("Opening", (await completed.WaitAsync().WaitAsync(Patience)).Name);
        }

        [Fact]
        public async Task AnErrorCodeBecomesItsError()
        {
            var devices = StartProgram();
            await LogInAsync("secret");

            var reply = await devices.DeviceContext.Device.MessageProcessor.SendAsync(new WriteMessage { CommandText = "System.ModelNumber = VPS7" });

            var error = Assert.IsType<ErrorFieldIsReadOnly>(Assert.Single(reply.Errors));
            Assert.Equal(-121, error.Code);
            Assert.Equal("VPS10", _unit.Value("System.ModelNumber"));
        }

        [Fact]
        public async Task AUnitInStandbyRaisesOperationNotPossibleInStandby()
        {
            var devices = StartProgram();
            await LogInAsync("secret");
            lock (_unit.Lock)
            {
                _unit.State.Find("System").Set("StandbyMode", "On");
            }

            await Assert.ThrowsAsync<OperationNotPossibleInStandbyException>(() => devices.DeviceContext.Device.Controllers.Get<IIdentifyProductController>().GetModelNumber());
        }

        #endregion

        #region Framing rules of the MessageProcessor

        [Fact]
        public async Task AUnitThatNeverAnswersTimesOutAfterTheRetries()
        {
            using var silent = new ScriptedUnit(_ => []);
            var processor = await StartProcessorAsync(silent.Port);
            processor.NumberOfSendRetries = 1;

            await Assert.ThrowsAsync<TimeoutException>(() => processor.SendAsync(new ReadMessage { CommandText = "System", ResponseTimeout = 200 }));

            await Until(() => silent.Requests.Count == 2);
        }

        [Fact]
        public async Task AReplyEndedForAnotherCommandIsUnexpected()
        {
            using var outOfStep = new ScriptedUnit(_ => ["System.ModelNumber = VPS10", "!Done Slots"]);
            var processor = await StartProcessorAsync(outOfStep.Port);

            await Assert.ThrowsAsync<UnexpectedResponseException>(() => processor.SendAsync(new ReadMessage { CommandText = "System.ModelNumber" }));
        }

        #endregion

        #region Helpers

        /// <summary>
        /// The program joined with the test doubles, the ethernet connection pointed at the stand-in's port.
        /// </summary>
        private IDeviceManagerService StartProgram()
        {
            var ioc = Join(new TestInteractionService(), application: new TestApplicationService());
            ioc.RegisterSingleton<IEthernetConnection>(new EthernetConnection("127.0.0.1", _server.Port));
            return ioc.Resolve<IDeviceManagerService>();
        }

        private static async Task<MessageProcessor> StartProcessorAsync(int port)
        {
            var processor = new MessageProcessor { Connection = new EthernetConnection("127.0.0.1", port) };
            await processor.Connection.ConnectAsync();
            await processor.StartAsync();
            return processor;
        }

        /// <summary>
        /// A TCP peer that answers each request line with the lines the script gives.
        /// </summary>
        private sealed class ScriptedUnit : IDisposable
        {
            private readonly TcpListener _listener = new(IPAddress.Loopback, 0);

            public ScriptedUnit(Func<string, string[]> script)
            {
                _listener.Start();
                _ = Task.Run(async () =>
                {
                    using var client = await _listener.AcceptTcpClientAsync();
                    using var stream = client.GetStream();
                    using var reader = new StreamReader(stream);
                    while (await reader.ReadLineAsync() is { } line)
                    {
                        Requests.Add(line);
                        foreach (var reply in script(line))
                        {
                            await stream.WriteAsync(Encoding.UTF8.GetBytes(reply + "\r\n"));
                        }
                    }
                });
            }

            public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

            public List<string> Requests { get; } = new();

            public void Dispose() => _listener.Stop();
        }

        #endregion
    }
}
