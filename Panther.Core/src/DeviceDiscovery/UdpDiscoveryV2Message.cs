/*
 * Describes the version 2 UDP discovery packet, which is 192 bytes long. It keeps the version 1
 * layout for its first 160 bytes and appends extra device fields after it. The byte-array
 * constructor lets the base parse the shared part, then reads the extra fields into the same
 * DeviceInfo object.
 */
using System.Text;
using Panther.Core.Helpers;


namespace Panther.Core.DeviceDiscovery
{
    public class UdpDiscoveryV2Message : UdpDiscoveryMessage
    {
        public const ushort PROTOCOL_VERSION = 0x0200;

        public override ushort ProtocolVersion => PROTOCOL_VERSION;

        public override int PacketSize => 192;

        public UdpDiscoveryV2Message(CommandCode command) : base(command)
        {
        }

        public UdpDiscoveryV2Message(CommandCode command, DeviceInfo cdi) : base(command, cdi)
        {
        }
        
        public UdpDiscoveryV2Message(byte[] message) : base(message)
        {
            // Extra version 2 fields start right after the 160-byte version 1 layout. The index
            // advances 160 → 161 → 162 → 178 across the two one-byte fields and the 16-byte
            // string.
            var index = 160;
            // If base parsing left DeviceInfo null, the extra fields are not read.
            if (DeviceInfo == null) return;

            // Any non-zero byte counts as a secure connection.
            DeviceInfo.IsSecureConnection = (UdpMessageHelper.GetUint8(message, ref index) != 0);
            // The raw byte is cast straight to PowerMode without a range check.
            DeviceInfo.PowerMode = (PowerMode)UdpMessageHelper.GetUint8(message, ref index);
            DeviceInfo.ModelNumber = UdpMessageHelper.GetString(message, ref index, 16, true);
        }
    }
}
