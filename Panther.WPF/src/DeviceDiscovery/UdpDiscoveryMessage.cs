/*
 * Converts discovery packets between bytes and objects. The byte constructor reads an 8-byte name,
 * the version and the command, then the device fields unless the command is IDENTIFY, throwing
 * ArgumentException at the first header mismatch. ToByteArray writes the same fields in the same
 * order into a PACKET_SIZE buffer. Subclasses supply PROTOCOL_VERSION and PACKET_SIZE, which
 * parsing and building both consult.
 */
using System;
using System.Text;
using Panther.Core.DeviceDiscovery;
using Panther.Core.Networking;

namespace Panther.WPF.DeviceDiscovery
{
    public abstract class UdpDiscoveryMessage
    {
        /// <summary>
        /// These byte values are the single command byte that follows the version; the parser
        /// rejects any byte outside the three defined values.
        /// </summary>
        public enum CommandCode : byte
        {
            IDENTIFY = 0,
            I_AM_HERE = 1,
            CONFIGURE = 2
        }

        /// <summary>
        /// With no DeviceInfo, ToByteArray writes only the 11-byte header and the rest of the
        /// packet stays zero.
        /// </summary>
        public UdpDiscoveryMessage(CommandCode command)
        {
            Command = command;
        }

        public UdpDiscoveryMessage(CommandCode command, DeviceInfo cdi)
        {
            Command = command;
            DeviceInfo = cdi;
        }

        public CommandCode Command { get; set; }
        public DeviceInfo DeviceInfo { get; set; }

        public bool IsIdentify()
        {
            return Command == CommandCode.IDENTIFY;
        }

        public bool IsIAmHere()
        {
            return Command == CommandCode.I_AM_HERE;
        }

        public bool IsConfigure()
        {
            return Command == CommandCode.CONFIGURE;
        }

        /// <summary>
        /// Read inside the base byte constructor, so the override runs before the subclass
        /// constructor body; this works because the overrides return constants that depend on no
        /// subclass fields.
        /// </summary>
        public abstract UInt16 PROTOCOL_VERSION { get; }
        /// <summary>
        /// Sets the length of the buffer that ToByteArray writes into from offset 0.
        /// </summary>
        public abstract int PACKET_SIZE { get; }

        public string PROTOCOL_NAME
        {
            get { return "CORIO-DP"; }
        }

        /// <summary>
        /// Each helper call advances offset by the bytes it reads: the name covers 0 to 7, the
        /// version 8 to 9, the command 10, DHCP 11, and the IP address starts at 12.
        /// </summary>
        public UdpDiscoveryMessage(byte[] message)
        {
            if (message == null)
            {
                throw new ArgumentException("Message is null");
            }

            int offset = 0;
            // Header layout: 8-byte name, 2-byte version, 1-byte command, 11 bytes in all before
            // the device fields.
            string protocolName = UdpMessageHelper.GetString(message, ref offset, 8, false);
            if (!protocolName.Equals(PROTOCOL_NAME))
            {
                throw new ArgumentException("Invalid protocol name: " + protocolName);
            }

            UInt16 version = UdpMessageHelper.GetUint16(message, ref offset);
            // When the packet comes through UdpDiscoveryMessageFactory.Create, the subclass was
            // already chosen by this version, so this check can fail only when a mismatched
            // subclass is built directly.
            if (version != PROTOCOL_VERSION)
            {
                throw new ArgumentException("Invalid protocol version: " + version);
            }

            // The cast accepts any byte, so only the IsDefined check rejects values such as 3 or
            // 255; the message then shows the number, since an undefined enum value formats as its
            // numeric value.
            Command = (CommandCode)UdpMessageHelper.GetUint8(message, ref offset);
            if (!Enum.IsDefined(typeof(CommandCode), Command))
            {
                throw new ArgumentException("Invalid command: " + Command);
            }

            // IDENTIFY carries no device fields on the wire, so DeviceInfo stays null.
            if (Command != CommandCode.IDENTIFY)
            {
                DeviceInfo = new DeviceInfo();
                // Any nonzero byte counts as DHCP enabled.
                DeviceInfo.DhcpEnabled = UdpMessageHelper.GetUint8(message, ref offset) != 0;
                // Device fields: 1 DHCP + 3×4 addresses + 2 port + 6 firmware + 5×32 strings = 181
                // bytes, which with the 11-byte header gives 192.
                DeviceInfo.ConnectionType = ConnectionTypes.TCPIP;
                DeviceInfo.IPAddress = new IPAddressHolder(UdpMessageHelper.GetUint32(message, ref offset));
                DeviceInfo.IPSubnetMask = new IPAddressHolder(UdpMessageHelper.GetUint32(message, ref offset));
                DeviceInfo.IPGateway = new IPAddressHolder(UdpMessageHelper.GetUint32(message, ref offset));
                DeviceInfo.CommandPort = UdpMessageHelper.GetUint16(message, ref offset);
                DeviceInfo.FirmwareVersion = UdpMessageHelper.GetString(message, ref offset, 6, true);
                DeviceInfo.SerialNumber = UdpMessageHelper.GetString(message, ref offset, 32, true);
                DeviceInfo.ModelName = UdpMessageHelper.GetString(message, ref offset, 32, true);
                DeviceInfo.DeviceName = UdpMessageHelper.GetString(message, ref offset, 32, true);
                DeviceInfo.UserLoggedIn = UdpMessageHelper.GetString(message, ref offset, 32, true);
            }
        }

        public byte[] ToByteArray()
        {
            // A new array is already zero-filled, so the loop below changes nothing; fields left
            // unwritten stay zero.
            var message = new byte[PACKET_SIZE];
            int pos;

            for (int i = 0; i < message.Length; i++)
            {
                message[i] = 0;
            }

            pos = 0;

            UdpMessageHelper.PutString(message, ref pos, 8, false, PROTOCOL_NAME);
            UdpMessageHelper.PutUint16(message, ref pos, PROTOCOL_VERSION);
            UdpMessageHelper.PutUint8(message, ref pos, (byte)Command);

            // The identify message from CreateIdentifyMessage sets DeviceInfo, so its device
            // fields are written even though the parser ignores them for IDENTIFY.
            if (DeviceInfo != null)
            {
                UdpMessageHelper.PutUint8(message, ref pos, (DeviceInfo.DhcpEnabled ? (byte)1 : (byte)0));
                // A null IPAddress, IPSubnetMask or IPGateway holder throws NullReferenceException
                // here.
                UdpMessageHelper.PutUint32(message, ref pos, (uint)DeviceInfo.IPAddress.GetAddress());
                UdpMessageHelper.PutUint32(message, ref pos, (uint)DeviceInfo.IPSubnetMask.GetAddress());
                UdpMessageHelper.PutUint32(message, ref pos, (uint)DeviceInfo.IPGateway.GetAddress());
                // The cast to ushort keeps only the low 16 bits of CommandPort, so 65537 is
                // written as 1.
                UdpMessageHelper.PutUint16(message, ref pos, (ushort)DeviceInfo.CommandPort);
                UdpMessageHelper.PutString(message, ref pos, 6, true, DeviceInfo.FirmwareVersion);
                UdpMessageHelper.PutString(message, ref pos, 32, true, DeviceInfo.SerialNumber);
                UdpMessageHelper.PutString(message, ref pos, 32, true, DeviceInfo.ModelName);
                UdpMessageHelper.PutString(message, ref pos, 32, true, DeviceInfo.DeviceName);
                UdpMessageHelper.PutString(message, ref pos, 32, true, DeviceInfo.UserLoggedIn);
            }

            return message;
        }

        /// <summary>
        /// With a null DeviceInfo the result is the command name followed by a trailing space, for
        /// example "IDENTIFY ".
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder(100);
            sb.Append(Command);
            sb.Append(' ');
            sb.Append(DeviceInfo == null ? "" : DeviceInfo.ToString());
            return sb.ToString();
        }
    }
}
