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
        SYNCING,
        /// <summary>
        /// The unit does not know the card (yet), e.g. while it restarts after an update.
        /// </summary>
        UNKNOWN
    }
}
