/*
 * DHCP switch where On, not Off, is the zero default.
 */
namespace Panther.Core.Model
{
    public enum DHCP_Enabled
    {
        On,
        Off
    }
}
