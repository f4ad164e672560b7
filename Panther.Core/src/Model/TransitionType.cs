/*
 * Transition kinds, fade or move, with FADE as the zero default.
 */
namespace Panther.Core.Model
{
    public enum TransitionType
    {
        FADE,							
        MOVE
    }
}
