/*
 * Three transports; Auto is zero, so an unset value reads Auto.
 */
namespace Panther.Core.Model
{
    public enum StreamTransport
    {
        Auto,
        TCP,
        UDP
    }
}
