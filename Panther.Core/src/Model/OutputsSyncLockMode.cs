/*
 * Three lock modes; SyncLock is zero, so an unset mode reads SyncLock.
 */
namespace Panther.Core.Model
{
    public enum OutputsSyncLockMode
    {
        SyncLock,
        FrameLock,
        RefLock
    }
}
