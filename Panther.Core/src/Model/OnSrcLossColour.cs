/*
 * Eight colours; Black is zero, so an unset value reads Black.
 */
namespace Panther.Core.Model
{
    public enum OnSrcLossColour
    {
        Black,
        Red,
        Green,
        Yellow,
        Blue,
        Magenta,
        Cyan,
        White
    }
}
