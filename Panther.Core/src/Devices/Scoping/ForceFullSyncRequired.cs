using System;
using MvvmCross;

namespace Panther.Core.Devices.Scoping
{
    /// <summary>
    /// Scope in which objects put to the device send every property, not only the changed ones;
    /// the previous synchronization mode comes back on dispose.
    /// </summary>
    public class ForceFullSyncRequired : IDisposable
    {
        public DeviceController Device { get; private set; }
        public SynchronizationMode CurrentSynchronizationMode { get; private set; }

        public ForceFullSyncRequired(DeviceController device)
        {
            Device = device;
            CurrentSynchronizationMode = Device.SynchronizationMode;
            MvxOldLog.TaggedTrace("rev", $"ForceFullSyncRequired was {CurrentSynchronizationMode}");
            Device.SynchronizationMode = SynchronizationMode.SyncAll;
        }

        public void Dispose()
        {
            MvxOldLog.TaggedTrace("rev", $"ForceFullSyncRequired RESTORED to {CurrentSynchronizationMode}");
            Device.SynchronizationMode = CurrentSynchronizationMode;
        }
    }
}
