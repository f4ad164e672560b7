/*
 * Flags for where a resolution applies; Input|Output is 3, and no member is zero.
 */
using System;

namespace Panther.Core.Model
{
    [Flags]
    public enum ResolutionAvailability
    {
        Input = 1 << 0,
        Output = 1 << 1
    }
}
