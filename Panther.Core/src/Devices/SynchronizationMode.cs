namespace Panther.Core.Devices
{
    /// <summary>
    /// Whether a sync sends everything or only what has changed.
    /// </summary>
    public enum SynchronizationMode
    {
        SyncAll = 0,
        ChangesOnly = 1,
        /// <summary>
        /// MWP: the analogue control device is in charge, and active storyboards are taken directly.
        /// </summary>
        Analog = 2
    }
}
