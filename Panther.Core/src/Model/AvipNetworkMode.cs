/*
 * AVIP network addressing mode: Off, Static or DHCP, valued 0 to 2.
 */
namespace Panther.Core.Model
{
    public enum AvipNetworkMode
    {
        Off,
        Static,
        DHCP
    }
}
