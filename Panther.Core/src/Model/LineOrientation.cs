/*
 * Two orientations; Horizontal is zero, so an unset line reads Horizontal.
 */
namespace Panther.Core.Model
{
    public enum LineOrientation
    {
        Horizontal,
        Vertical
    }
}
