namespace Panther.Core.Model
{
    /// <summary>
    /// READY is zero, so a default status value reads as READY.
    /// </summary>
    public enum ModuleStatus
    {
        READY,
        SHUTDOWN,
        BOOTING,
        UPDATING,
        BOOTFAILED,
        UPDATEFAILED,
        CARDFAILED,
        BUSY,
        SYNCING
    }
}
