using Panther.Core.DeviceDiscovery;
using Panther.Core.Helpers;

namespace Panther.Core.DeviceDiscovery
{
    public static class UdpDiscoveryMessageFactory
    {
        public static UdpDiscoveryMessage Create(byte[] message)
        {
            // Skips the 10-byte name to peek at the version, which decides which message class
            // parses the buffer.
            var byteIndex = 10;
            //Not using protocol name here, because it gets checked during message construction
            var protocolVersion = UdpMessageHelper.GetUint16(message, ref byteIndex);

            // An unknown version returns null, so callers must handle a null result.
            return protocolVersion switch
            {
                UdpDiscoveryCalicoV1Message.PROTOCOL_VERSION => new UdpDiscoveryCalicoV1Message(message),

                //NOTE: Additional protocol version could be supported by adding options here
                _ => null
            };
        }

        public static UdpDiscoveryMessage CreateIdentifyMessage()
        {
            //Always use the Calico v1 protocol for Identifying
            return new UdpDiscoveryCalicoV1Message(UdpDiscoveryMessage.CommandCode.IDENTIFY)
            {
                DeviceInfo =
                    new DeviceInfo {CommandPort = UdpDiscoveryCalicoV1Message.PROTOCOL_VERSION} //for legacy purpose
            };
        }
    }
}
