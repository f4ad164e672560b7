/*
 * Horizontal alignment choices; Left is zero and so the default.
 */
namespace Panther.Core.ViewModels
{
    public enum HorizontalAlignment
    {
        Left,
        Center,
        Right
    }
}
