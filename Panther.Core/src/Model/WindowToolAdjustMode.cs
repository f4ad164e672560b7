/*
 * Two adjust modes; Percent is zero, so an unset mode reads Percent.
 */
namespace Panther.Core.Model
{
    public enum WindowToolAdjustMode
    {
        Percent,
        Units
    }
}
