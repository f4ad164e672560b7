/*
 * Addressing choice; Static is zero, so an unset value reads Static.
 */
namespace Panther.Core.Model
{
    public enum NetworkConfiguration
    {
        Static,
        DHCP
    }
}
