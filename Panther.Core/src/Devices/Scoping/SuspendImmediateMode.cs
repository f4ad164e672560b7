using System;
using System.Runtime.CompilerServices;
using MvvmCross;

namespace Panther.Core.Devices.Scoping
{
    /// <summary>
    /// Scope that pauses immediate mode and puts back the previous execution mode on dispose.
    /// </summary>
    public class SuspendImmediateMode : IDisposable
    {
        private static readonly ConditionalWeakTable<DeviceController, Scopes> OpenScopes = new();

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
            lock (OpenScopes)
            {
                // Saved before switching so Dispose restores the caller's mode, not always Immediate. Scopes overlap
                // when the unit's events are taken on their own thread: the first saves the mode for the last to restore.
                var open = OpenScopes.GetOrCreateValue(device);
                open.Mode = open.Count++ == 0 ? Device.ChangeExecutionMode : open.Mode;
                CurrentChangeExecutionMode = open.Mode;
                MvxOldLog.TaggedTrace("rev",$"SuspendImmediateMode SUPPENDED was {CurrentChangeExecutionMode}");
                Device.ChangeExecutionMode = ChangeExecutionMode.ImmediatePaused;
            }
        }

        public void Dispose()
        {
            lock (OpenScopes)
            {
                if (--OpenScopes.GetOrCreateValue(Device).Count > 0)
                {
                    return;
                }

                MvxOldLog.TaggedTrace("rev",$"SuspendImmediateMode RESTORED from {Device.ChangeExecutionMode} to {CurrentChangeExecutionMode}");
                // Restores unconditionally, so any mode change made inside the scope is overwritten.
                Device.ChangeExecutionMode = CurrentChangeExecutionMode;
            }
        }

        private sealed class Scopes
        {
            public int Count;
            public ChangeExecutionMode Mode;
        }
    }
}
