/*
 * Vertical alignment choices; Top is zero and so the default.
 */
namespace Panther.Core.ViewModels
{
    public enum VerticalAlignment
    {
        Top,
        Middle,
        Bottom
    }
}
