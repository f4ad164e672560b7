/*
 * Two position modes; Alignment is zero, so an unset mode reads Alignment.
 */
namespace Panther.Core.Model
{
    public enum PositionMode
    {
        Alignment,
        Absolute
    }
}
