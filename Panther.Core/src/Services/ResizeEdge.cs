/*
 * Resize edges and corners; None is first (0), so it is the default value.
 */
namespace Panther.Core.Services
{
    public enum ResizeEdge
    {
        None,
        Left,
        Right,
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }
}
