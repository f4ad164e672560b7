/*
 * Single member SDI, value zero, so it is also the default.
 */
namespace Panther.Core.Model
{
    public enum SDITypeChoice
    {
        SDI
    }
}
