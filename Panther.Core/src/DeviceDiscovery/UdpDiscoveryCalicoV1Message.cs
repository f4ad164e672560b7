/*
 * Fixes the version 0x100 discovery format for the parser and serializer in UdpDiscoveryMessage;
 * its constructors only forward to the base ones.
 */
namespace Panther.Core.DeviceDiscovery
{
    public class UdpDiscoveryCalicoV1Message : UdpDiscoveryMessage
    {
        public const ushort PROTOCOL_VERSION = 0x100;
        public override ushort ProtocolVersion => PROTOCOL_VERSION;


        /// <summary>
        /// Matches the header that ToByteArray writes: a 10-byte name field and three 16-bit
        /// fields.
        /// </summary>
        public override int PacketSize => 16;

        public UdpDiscoveryCalicoV1Message(CommandCode command) : base(command)
        {
        }

        public UdpDiscoveryCalicoV1Message(CommandCode command, DeviceInfo cdi) : base(command, cdi)
        {
        }

        public UdpDiscoveryCalicoV1Message(byte[] message) : base(message)
        {
        }
    }
}
