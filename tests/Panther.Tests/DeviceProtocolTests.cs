/*
 * Runs the program's protocol code against a scripted Unit served by TcpLineServer or against a
 * bare TcpListener peer, both on loopback ports the OS picks. xUnit makes a new class instance for
 * each test, so each test gets its own Unit and server: the constructor starts them and Dispose
 * stops them. The error-code test resolves the device manager from the joined program, with the
 * Ethernet connection aimed at the server's port. The framing tests skip the program and connect a
 * MessageProcessor straight to a ScriptedUnit, whose replies are a function of each request line.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using Device;
using Panther.Core.Devices.Controllers;
using Panther.Core.Messaging;
using Panther.Core.Messaging.Messages;
using Panther.Core.Networking;
using Panther.Core.Services;
using Panther.WPF.Networking;
using Xunit;
using static Panther.Tests.TestProgram;

namespace Panther.Tests
{
    /// <summary>
    /// The rules of the program's protocol layer (the unit's error codes, the MessageProcessor's
    /// retries and framing over Panther.WPF's EthernetConnection) against the stand-in unit or a scripted
    /// peer on a free loopback port. Logging in, pulling, sending and taking are the jobs' tests.
    /// </summary>
    [Collection("Mvx.IoCProvider")]
    public class DeviceProtocolTests : IDisposable
    {
        /// <summary>
        /// The password here must match the one LogInAsync is given in the tests.
        /// </summary>
        private readonly Unit _unit = new(new UnitOptions { Model = "VPS10", Password = "secret" });
        private readonly TcpLineServer _server;

        public DeviceProtocolTests()
        {
            // Port 0 lets the OS choose a free port, which StartProgram then reads back from
            // _server.Port.
            _server = new TcpLineServer(_unit, IPAddress.Loopback, 0);
            _server.Start();
        }

        public void Dispose()
        {
            _server.Dispose();
        }

        #region Error codes, through the program

        [Fact]
        public async Task AUnitInStandbyRaisesOperationNotPossibleInStandby()
        {
            var devices = StartProgram();
            await LogInAsync("secret");
            // The standby flag is set under Unit.Lock after login, so the next request the program
            // sends finds the unit in standby.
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
            // The script returns no lines for any request, so no request ever gets a reply.
            using var silent = new ScriptedUnit(_ => []);
            var processor = await StartProcessorAsync(silent.Port);
            // With one retry the processor sends the request twice in total, which is why the test
            // waits for two recorded requests.
            processor.NumberOfSendRetries = 1;

            await Assert.ThrowsAsync<TimeoutException>(() => processor.SendAsync(new ReadMessage { CommandText = "System", ResponseTimeout = 200 }));

            // Requests are recorded on the peer's background task, so they are polled rather than
            // checked right after the exception.
            await Until(() => silent.Requests.Count == 2);
        }

        [Fact]
        public async Task AReplyEndedForAnotherCommandIsUnexpected()
        {
            // The reply ends with a marker that names a different command from the one requested.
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
            // Registered after Join, so this connection, aimed at the test server, is the one the
            // device manager resolves.
            ioc.RegisterSingleton<IEthernetConnection>(new EthernetConnection("127.0.0.1", _server.Port));
            return ioc.Resolve<IDeviceManagerService>();
        }

        private static async Task<MessageProcessor> StartProcessorAsync(int port)
        {
            var processor = new MessageProcessor { Connection = new EthernetConnection("127.0.0.1", port) };
            // The connection is opened before the processor is started.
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
                // Accepts one client only and serves it until its stream ends; the task is not
                // awaited.
                _ = Task.Run(async () =>
                {
                    using var client = await _listener.AcceptTcpClientAsync();
                    using var stream = client.GetStream();
                    using var reader = new StreamReader(stream);
                    // ReadLineAsync returns null at end of stream, which ends the loop.
                    while (await reader.ReadLineAsync() is { } line)
                    {
                        Requests.Add(line);
                        foreach (var reply in script(line))
                        {
                            // Each reply line is sent UTF-8 encoded and ended with CRLF.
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
