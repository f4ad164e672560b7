/*
 * Off is zero; All is a separate value, not a combination of the four sides.
 */
namespace Panther.Core.Model
{
    public enum InnerGrid
    {
        Off,
        Left,
        Right,
        Top,
        Bottom,
        All
    }
}
