/*
 * Positioning by alignment or absolute values; Alignment is the default.
 */
namespace Panther.Core.ViewModels
{
    public enum PositionMode
    {
        Alignment,
        Absolute
    }
}
