/*
 * Flag set of overlap sides; each member, None included, is its own bit.
 */
using System;

namespace Panther.Core.ViewModels.EdgeBlend
{
    [Flags]
    public enum EdgeBlendPairOverlapSide
    {
        None = 1 << 0,
        Left = 1 << 1,
        Top = 1 << 2,
        Right = 1 << 3,
        Bottom = 1 << 4
    }
}
