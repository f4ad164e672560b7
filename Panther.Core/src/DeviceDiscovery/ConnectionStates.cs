/*
 * Connection states: Offline, ConfiguringNetwork, then Online, valued 0 to 2.
 */
namespace Panther.Core.DeviceDiscovery;

public enum ConnectionStates
{
    Offline,
    ConfiguringNetwork,
    Online
}
