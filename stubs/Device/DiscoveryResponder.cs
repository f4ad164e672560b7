// Stand-in for a video-wall processor's discovery service (UDP 10001 on the real unit):
// answers IDENTIFY with I_AM_HERE and takes CONFIGURE, in the "CALICO-DP" v1 packets (10-byte
// name, version, command, payload length, all big-endian, then a JSON payload).
using System.Buffers.Binary;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Device;

public sealed class DiscoveryResponder : IDisposable
{
    private const string ProtocolName = "CALICO-DP";
    private const ushort Version = 0x0100;
    private const ushort Identify = 0, IAmHere = 1, Configure = 2;

    private readonly Unit _unit;
    private readonly UnitFiles _files;
    private readonly int _commandPort;
    private readonly UdpClient _client;

    public DiscoveryResponder(Unit unit, UnitFiles files, IPAddress address, int port, int commandPort)
    {
        _unit = unit;
        _files = files;
        _commandPort = commandPort;
        _client = new UdpClient(new IPEndPoint(address, port));
    }

    /// <summary>The port listened on (useful when started on port 0).</summary>
    public int Port => ((IPEndPoint)_client.Client.LocalEndPoint).Port;

    public void Start()
    {
        _ = ReceiveAsync();
    }

    private async Task ReceiveAsync()
    {
        while (true)
        {
            UdpReceiveResult received;
            try
            {
                received = await _client.ReceiveAsync();
            }
            catch (ObjectDisposedException)
            {
                return;
            }
            catch (SocketException)
            {
                continue;
            }

            var packet = received.Buffer;
            if (packet.Length < 16 || Encoding.ASCII.GetString(packet, 0, 10).TrimEnd('\0') != ProtocolName
                || BinaryPrimitives.ReadUInt16BigEndian(packet.AsSpan(10)) != Version || _files.IsRestarting)
            {
                continue;
            }

            var command = BinaryPrimitives.ReadUInt16BigEndian(packet.AsSpan(12));
            var length = BinaryPrimitives.ReadUInt16BigEndian(packet.AsSpan(14));
            if (command == Identify)
            {
                await _client.SendAsync(Packet(IAmHere, DescribeUnit()), received.RemoteEndPoint);
            }
            else if (command == Configure && 16 + length <= packet.Length)
            {
                TakeConfiguration(Encoding.ASCII.GetString(packet, 16, length));
            }
        }
    }

    /// <summary>The unit as I_AM_HERE tells it: its model, serial and network settings.</summary>
    private string DescribeUnit()
    {
        lock (_unit.Lock)
        {
            var system = _unit.State.Find("System");
            var ethernet = _unit.State.Find("System.Comms.Ethernet");
            return new JsonObject
            {
                ["SoftwareVersion"] = system.Child("SoftwareVersion").Value,
                ["SerialNumber"] = system.Child("SerialNumber").Value,
                ["UserFriendlyName"] = system.Child("UnitDescription").Value,
                ["ModelName"] = system.Child("ModelName").Value,
                ["ModelNumber"] = system.Child("ModelNumber").Value,
                ["PowerMode"] = _unit.InStandby ? 1 : 0,
                ["DhcpEnabled"] = ethernet.Child("DHCP").Child("Enabled").Value == "On",
                ["IsSecure"] = 0,
                ["IPAddress"] = Address(ethernet.Child("IPAddress").Value),
                ["IPSubnetMask"] = Address(ethernet.Child("IPSubnetMask").Value),
                ["IPGateway"] = Address(ethernet.Child("IPGateway").Value),
                ["CommandPort"] = _commandPort,
                ["UserLoggedIn"] = _unit.LoggedInSessions > 0 ? _unit.Options.User : "",
            }.ToJsonString();
        }
    }

    /// <summary>CONFIGURE for this unit (by serial number) sets its Ethernet settings.</summary>
    private void TakeConfiguration(string json)
    {
        var settings = JsonNode.Parse(json);
        lock (_unit.Lock)
        {
            if ((string)settings["SerialNumber"] != _unit.State.Find("System.SerialNumber").Value)
            {
                return;
            }

            _unit.State.Find("System.Comms.Ethernet")
                .Set("IPAddress", Address((long)settings["IPAddress"]))
                .Set("IPSubnetMask", Address((long)settings["IPSubnetMask"]))
                .Set("IPGateway", Address((long)settings["IPGateway"]))
                .Child("DHCP").Set("Enabled", (bool)settings["DhcpEnabled"] ? "On" : "Off");
        }
    }

    private static byte[] Packet(ushort command, string json)
    {
        var payload = Encoding.ASCII.GetBytes(json);
        var packet = new byte[16 + payload.Length];
        Encoding.ASCII.GetBytes(ProtocolName).CopyTo(packet, 0);
        BinaryPrimitives.WriteUInt16BigEndian(packet.AsSpan(10), Version);
        BinaryPrimitives.WriteUInt16BigEndian(packet.AsSpan(12), command);
        BinaryPrimitives.WriteUInt16BigEndian(packet.AsSpan(14), (ushort)payload.Length);
        payload.CopyTo(packet, 16);
        return packet;
    }

    private static long Address(string dotted) => BinaryPrimitives.ReadUInt32BigEndian(IPAddress.Parse(dotted).GetAddressBytes());

    private static string Address(long value)
    {
        var bytes = new byte[4];
        BinaryPrimitives.WriteUInt32BigEndian(bytes, (uint)value);
        return new IPAddress(bytes).ToString();
    }

    public void Dispose()
    {
        _client.Dispose();
    }
}
