/*
 * Flag set of keyframe groups; None is zero and Layout is the only bit.
 */
using System;

namespace Panther.Core.Model
{
    [Flags]
    public enum KeyFrameGroup
    {
        None = 0,
        Layout = 1 << 0
    }
}
