/*
 * Sync state with the device, explicitly numbered 0 to 2.
 */
namespace Panther.Core.Devices
{
    public enum SyncStatus
    {
        Unsynced = 0,
        Syncing = 1,
        Synced = 2
    }
}
