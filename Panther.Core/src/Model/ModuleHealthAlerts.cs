/*
 * Flag set of health alerts; OK is zero, meaning no bit set, and the bits combine.
 */
using System;

namespace Panther.Core.Model
{
    [Flags]
    public enum ModuleHealthAlerts
    {
        OK = 0,
        RunningHot = 1 << 0,
        OverTemperature = 1 << 1,
        OverCurrent = 1 << 2
    }
}
