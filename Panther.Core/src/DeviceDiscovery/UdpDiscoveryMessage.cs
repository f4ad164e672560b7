/*
 * Encodes and decodes discovery datagrams: a header of protocol name, version, command and body
 * length, followed by a JSON body that maps to DeviceInfo. Subclasses fix the version and header
 * size. The byte constructor checks each header field in turn and throws ArgumentException at the
 * first mismatch, while ToByteArray writes the same layout back, optionally with a body of network
 * settings.
 */
using System;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using Panther.Core.DeviceDiscovery.Helpers;
using Panther.Core.Helpers;

namespace Panther.Core.DeviceDiscovery
{
    public abstract class UdpDiscoveryMessage
    {
        //Communication Protocol and Versioning constants
        public string ProtocolName => "CALICO-DP";
        public abstract ushort ProtocolVersion { get; }
        public abstract int PacketSize { get; }
        /// <summary>
        /// Set only when parsing bytes; it stays 0 for messages built from a command.
        /// </summary>
        protected int DataSize { get; private set; }
        //Communication Codes

        public enum CommandCode : ushort
        {
            IDENTIFY = 0x0000,
            I_AM_HERE = 0x0001,
            CONFIGURE = 0x0002
            //~ above values must match identify protocol
        }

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

        /// <summary>
        /// ProtocolVersion is an override read here during base construction, which works because
        /// subclasses return a constant rather than a field their own constructors set.
        /// </summary>
        public UdpDiscoveryMessage(byte[] message)
        {
            if (message == null)
            {
                throw new ArgumentException("Message is null");
            }


            int byteIndex = 0;

            string protocolName = UdpMessageHelper.GetString(message, ref byteIndex, 10);
            if (!protocolName.Equals(ProtocolName))
            {
                throw new ArgumentException("Invalid protocol name: " + protocolName);
            }

            var protocolVersion = UdpMessageHelper.GetUint16(message, ref byteIndex);
            if (protocolVersion != ProtocolVersion)
            {
                throw new ArgumentException("Invalid protocol version: " + protocolVersion);
            }

            Command = (CommandCode)UdpMessageHelper.GetUint16(message, ref byteIndex);
            // A value that casts without error but isn't one of the three defined codes is
            // rejected here.
            if (!Enum.IsDefined(typeof(CommandCode), Command))
            {
                throw new ArgumentException("Invalid command: " + Command);
            }

            DataSize = UdpMessageHelper.GetUint16(message, ref byteIndex);
            // Rejects a declared body longer than the bytes left after the header. For example, a
            // 20-byte datagram has 4 bytes after a 16-byte header, so a DataSize of 10 throws.
            // Bytes past the declared body are ignored.
            if (DataSize < 0 || byteIndex > message.Length || DataSize > message.Length - byteIndex)
            {
                throw new ArgumentException("Invalid data size");
            }


            // IDENTIFY requests carry no body and leave DeviceInfo null. Other commands parse the
            // JSON with case-insensitive names and integer addresses, and malformed JSON surfaces
            // as JsonException rather than ArgumentException.
            if (Command != CommandCode.IDENTIFY)
            {
                var messageData = UdpMessageHelper.GetString(message, ref byteIndex, DataSize, false);
                JsonSerializerOptions options = new JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = true ,
                    Converters = { new IPAddressHolderJsonConverter() }
                };
                DeviceInfo = JsonSerializer.Deserialize<DeviceInfo>(messageData, options);
            }
        }

        /// <summary>
        /// Without data the result is the bare header with a length of 0. With data it needs a
        /// non-null DeviceInfo and appends five network fields as JSON text, whose character count
        /// is written as the length; Convert.ToUInt16 throws OverflowException above 65535.
        /// </summary>
        public byte[] ToByteArray(bool withData = false)
        {
            var jsonObj = new JsonObject();
            if (withData)
            {
                jsonObj = new JsonObject{
                    { "SerialNumber", JsonValue.Create(DeviceInfo.SerialNumber) },
                    { "DhcpEnabled", JsonValue.Create(DeviceInfo.DhcpEnabled) },
                    { "IPAddress", JsonValue.Create(DeviceInfo.IPAddress.GetAddress()) },
                    { "IPSubnetMask", JsonValue.Create(DeviceInfo.IPSubnetMask.GetAddress()) },
                    { "IPGateway", JsonValue.Create(DeviceInfo.IPGateway.GetAddress()) }
                  };
                //deviceName is skipped for now 
            }

            int jsonObjLength = jsonObj.Count == 0 ? 0 : jsonObj.ToJsonString().Length;
            byte[] message = new byte[PacketSize + jsonObjLength];
            for (int i = 0; i < message.Length; i++)
            {
                message[i] = 0;
            }

            int byteIndex = 0;

            UdpMessageHelper.PutString(message, ref byteIndex, 10, false, ProtocolName);
            UdpMessageHelper.PutUint16(message, ref byteIndex, ProtocolVersion);
            UdpMessageHelper.PutUint16(message, ref byteIndex, (ushort)Command);
            UdpMessageHelper.PutUint16(message, ref byteIndex, Convert.ToUInt16(jsonObjLength));
            if (jsonObjLength > 0)
            {
                UdpMessageHelper.PutString(message, ref byteIndex, jsonObjLength, false, jsonObj.ToJsonString());
            }

            return message;
        }

        /// <summary>
        /// When DeviceInfo is null this yields the command name and a trailing space, e.g.
        /// "IDENTIFY ".
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder(100);
            sb.Append(Command);
            sb.Append(' ');
            sb.Append(DeviceInfo == null ? "" : $"{DeviceInfo}");
            return sb.ToString();
        }
    }
}
