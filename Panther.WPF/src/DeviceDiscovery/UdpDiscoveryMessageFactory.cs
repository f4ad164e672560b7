/*
 * Builds discovery messages: Create picks the V1 or V2 class from the protocol version field of a
 * received packet, and CreateIdentifyMessage builds the broadcast IDENTIFY request. The two
 * message classes differ in version number and packet size, and V2 also parses extra device fields
 * placed after the V1 layout.
 */
using System;
using Panther.Core.DeviceDiscovery;

namespace Panther.WPF.DeviceDiscovery
{
    public static class UdpDiscoveryMessageFactory
    {
        public static UdpDiscoveryMessage Create(byte[] message)
        {
            // The version is the 16-bit field at byte offset 8; any value other than 0x0100 or
            // 0x0200 throws ArgumentException.
            int pos = 8;
            UInt16 version = UdpMessageHelper.GetUint16(message, ref pos);
            if (version == 0x0100)
            {
                return new UdpDiscoveryV1Message(message);
            }
            else if (version == 0x0200)
            {
                return new UdpDiscoveryV2Message(message);
            }
            else
            {
                throw new ArgumentException("Invalid protocol version: " + version);
            }
        }

        public static UdpDiscoveryMessage CreateIdentifyMessage()
        {
            // IDENTIFY always goes out in V1 format, with a DeviceInfo whose only value set here
            // is CommandPort.
            UdpDiscoveryV1Message identify = new UdpDiscoveryV1Message(UdpDiscoveryMessage.CommandCode.IDENTIFY);
            identify.DeviceInfo = new DeviceInfo();
            identify.DeviceInfo.CommandPort = 0x0200;
            return identify;
        }
    }

    public class UdpDiscoveryV1Message : UdpDiscoveryMessage
    {
        public UdpDiscoveryV1Message(CommandCode command) : base(command) { }
        public UdpDiscoveryV1Message(CommandCode command, DeviceInfo cdi) : base(command, cdi) { }
        public UdpDiscoveryV1Message(byte[] message) : base(message) { }
        public override UInt16 PROTOCOL_VERSION { get { return 0x0100; } }
        /// <summary>
        /// V1 packets are 160 bytes, V2 packets 192.
        /// </summary>
        public override int PACKET_SIZE { get { return 160; } }
    }

    public class UdpDiscoveryV2Message : UdpDiscoveryMessage
    {
        public UdpDiscoveryV2Message(CommandCode command) : base(command) { }
        public UdpDiscoveryV2Message(CommandCode command, DeviceInfo cdi) : base(command, cdi) { }
        public UdpDiscoveryV2Message(byte[] message) : base(message)
        {
            // V2 fields start right after the 160-byte V1 layout: a security flag byte at 160 (any
            // nonzero value means true), a power mode byte at 161, and a 16-byte model number at
            // 162 to 177.
            int offset = 160;
            // Nothing more is read when the base parse produced no DeviceInfo.
            if (DeviceInfo == null) return;
            //no need to calculate offset as fix size: 160
            DeviceInfo.IsSecureConnection = (UdpMessageHelper.GetUint8(message, ref offset) != 0);
            DeviceInfo.PowerMode = (Core.DeviceDiscovery.PowerMode)UdpMessageHelper.GetUint8(message, ref offset);

            DeviceInfo.ModelNumber = UdpMessageHelper.GetString(message, ref offset, 16, true);
        }
        public override UInt16 PROTOCOL_VERSION { get { return 0x0200; } }
        public override int PACKET_SIZE { get { return 192; /*, command+devinfo:160+32 */} }

    }
}
