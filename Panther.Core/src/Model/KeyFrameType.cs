/*
 * Interpolation kind; Linear is zero, so an unset keyframe reads Linear.
 */
namespace Panther.Core.Model
{
    public enum KeyFrameType
    {
        Linear,
        Discrete
    }
}
