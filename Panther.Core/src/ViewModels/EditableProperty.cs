/*
 * Bit flags marking which resolution fields may be edited; combine members with bitwise OR.
 */
using System;

namespace Panther.Core.ViewModels
{
    /// <summary>
    /// The resolution properties that can be edited.
    /// </summary>
    [Flags]
    public enum EditableProperty
    {
        None = 0,
        Name = 1 << 0,
        ScanType = 1 << 1,
        Aspect = 1 << 2,
        CEAID = 1 << 3,
        HActive = 1 << 4,
        VActive = 1 << 5,
        HFrontPorch = 1 << 6,
        VFrontPorch = 1 << 7,
        HBackPorch = 1 << 8,
        VBackPorch = 1 << 9,
        HSyncPulse = 1 << 10,
        VSyncPulse = 1 << 11,
        HFrequency = 1 << 12,
        VFrequency = 1 << 13,
        HSyncPolarity = 1 << 14,
        VSyncPolarity = 1 << 15,
        PixelClock = 1 << 16,
        /// <summary>
        /// Name (1) OR Aspect (4) gives 5, so only name and aspect are editable.
        /// </summary>
        NameAspect = Name | Aspect,
        /// <summary>
        /// (1 &lt;&lt; 17) - 1 is 131071, setting bits 0 to 16, so every single flag from Name to
        /// PixelClock is set.
        /// </summary>
        All = (1 << 17) - 1
    }
}
