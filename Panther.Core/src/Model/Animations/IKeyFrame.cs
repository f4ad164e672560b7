/*
 * Describes one keyframe as a time offset, an untyped object value and an interpolation kind.
 */
using System;

namespace Panther.Core.Model.Animations
{
    public interface IKeyFrame
    {
        TimeSpan KeyTime { get; set; }
        object Value { get; set; }
        KeyFrameType KeyFrameType { get; set; }
    }
}
