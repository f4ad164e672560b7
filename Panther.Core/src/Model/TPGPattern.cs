/*
 * Fourteen test patterns; Black is zero, so an unset pattern reads Black.
 */
namespace Panther.Core.Model
{
    public enum TPGPattern
    {
        Black,
        RGB_100,
        Grid_8x8,
        Dot,
        ChqBrd_8x8,
        Vertical_Lines,
        Horizontal_Lines,
        Bars_n_Ramps,
        Blue,
        Red,
        Magenta,
        Green,
        Cyan,
        Yellow
    }
}
