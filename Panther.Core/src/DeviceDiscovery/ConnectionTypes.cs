/*
 * Transport kinds for a device: TCPIP (value 0) or RS232 serial (1).
 */
namespace Panther.Core.DeviceDiscovery;

public enum ConnectionTypes
{
    TCPIP,
    RS232
}
