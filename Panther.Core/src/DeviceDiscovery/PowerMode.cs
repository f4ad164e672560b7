/*
 * Device power mode: On, the zero default, or Standby.
 */
namespace Panther.Core.DeviceDiscovery;

public enum PowerMode
{
    On,
    Standby
}
