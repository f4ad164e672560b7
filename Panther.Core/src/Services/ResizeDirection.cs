/*
 * The four directions a resize can go: left, right, up and down.
 */
namespace Panther.Core.Services
{
    public enum ResizeDirection
    {
        Left,
        Right,
        Up,
        Down
    }
}
