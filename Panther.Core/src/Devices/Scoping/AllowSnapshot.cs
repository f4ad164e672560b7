using System;

namespace Panther.Core.Devices.Scoping
{
    /// <summary>
    /// Scope in which commands are gathered for one snapshot upload when the device supports it;
    /// the previous setting comes back on dispose.
    /// </summary>
    public class AllowSnapshot : IDisposable
    {
        public DeviceController Device { get; private set; }
        public bool CurrentUseSnapshotUpload { get; private set; }

        public AllowSnapshot(DeviceController device)
        {
            Device = device;
            CurrentUseSnapshotUpload = Device.UseSnapshotUpload;
            Device.UseSnapshotUpload = Device.SupportsSnapshotUpload;
        }

        public void Dispose()
        {
            Device.UseSnapshotUpload = CurrentUseSnapshotUpload;
        }
    }
}
