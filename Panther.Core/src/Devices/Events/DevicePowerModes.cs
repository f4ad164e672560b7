namespace Panther.Core.Devices.Events
{
    /// <summary>
    /// Enumeration for the Device Power modes.
    /// </summary>
    public enum DevicePowerModes
    {
        /// <summary>
        /// Values are explicit; Resuming comes between Standby and Resumed.
        /// </summary>
        Standby = 0,
        Resuming = 1,
        Resumed = 2,
    }
}
