/*
 * Three easing choices; EaseIn is zero, so an unset mode reads EaseIn.
 */
namespace Panther.Core.Model.Animations
{
    public enum EasingMode
    {
        EaseIn,
        EaseOut,
        EaseInOut
    }
}
