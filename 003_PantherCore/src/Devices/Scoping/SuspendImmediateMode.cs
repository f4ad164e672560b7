using System;
using MvvmCross;

namespace Panther.Core.Devices.Scoping
{
    /// <summary>
    /// Scope that pauses immediate mode and puts back the previous execution mode on dispose.
    /// </summary>
    public class SuspendImmediateMode : IDisposable
    {
        public DeviceController Device { get; private set; }
        public ChangeExecutionMode CurrentChangeExecutionMode { get; private set; }

        /// <summary>
        /// Suspend immediate mode temporarily until disposed.
        /// Change notifications while this class is active will not change the device.
        /// Push and Pull operations must be done manually.
        /// </summary>
        public SuspendImmediateMode(DeviceController device)
        {
            Device = device;
            // Saved before switching so Dispose restores the caller's mode, not always Immediate.
            CurrentChangeExecutionMode = Device.ChangeExecutionMode;
            MvxOldLog.TaggedTrace("rev",$"SuspendImmediateMode SUPPENDED was {CurrentChangeExecutionMode}");
            Device.ChangeExecutionMode = ChangeExecutionMode.ImmediatePaused;
        }

        public void Dispose()
        {
            MvxOldLog.TaggedTrace("rev",$"SuspendImmediateMode RESTORED from {Device.ChangeExecutionMode} to {CurrentChangeExecutionMode}");
            // Restores unconditionally, so any mode change made inside the scope is overwritten.
            Device.ChangeExecutionMode = CurrentChangeExecutionMode;
        }
    }
}
