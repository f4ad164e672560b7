/*
 * Describes the version 1 UDP discovery packet, identified by protocol version 0x0100 and a
 * 160-byte size. All parsing and building are inherited unchanged from the base message.
 */
using Panther.Core.Helpers;


namespace Panther.Core.DeviceDiscovery
{
    public class UdpDiscoveryV1Message : UdpDiscoveryMessage
	{
		public const ushort PROTOCOL_VERSION = 0x0100;

        public override ushort ProtocolVersion => PROTOCOL_VERSION;

        public override int PacketSize => 160;

        public UdpDiscoveryV1Message(CommandCode command) : base(command)
        {
        }


        public UdpDiscoveryV1Message(CommandCode command, DeviceInfo cdi) : base(command, cdi)
        {
        }


        /// <summary>
        /// Parses a received packet entirely through the base constructor; no version 1 fields are
        /// read here.
        /// </summary>
        public UdpDiscoveryV1Message(byte[] message) : base(message)
        {
        }
    }
}
