/*
 * Off/On switch in which Off is zero, so an unset value reads Off.
 */
namespace Panther.Core.Model
{
    public enum SCFTB
    {
        Off,
        On
    }
}
