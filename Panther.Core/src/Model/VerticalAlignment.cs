/*
 * Three alignments; Top is zero, so an unset value reads Top.
 */
namespace Panther.Core.Model
{
    public enum VerticalAlignment
    {
        Top,
        Middle,
        Bottom
    }
}
