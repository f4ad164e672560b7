/*
 * Connection failure reasons; General is zero, so an unset error reads General.
 */
namespace Panther.Core.Networking
{
    public enum ConnectionError
    {
        General,
        HostNotFound,
        AccessDenined,
        HostUnreachable,
        Timeout,
        ConnectionRefused,
        ConnectionLimitReached
    }
}
