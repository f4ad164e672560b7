namespace Panther.Core.Contexts
{
    /// <summary>
    /// Enumeration to define the states of a device connection.
    /// </summary>
    public enum DeviceState
    {
        /// <summary>
        /// Ordered from no connection through login to long-running operations on the device.
        /// </summary>
        Disconnected,
        /// <summary>
        /// Disconnected, but a reason is available that can be shown to the user.
        /// </summary>
        DisconnectedWithReason,
        Connecting,
        Connected,
        LoggedIn,
        Pulling,
        Pushing,
        BackingUpToSDCard,
        RestoringFromSDCard,
        TakingPreset,
        ApplyNetworkSettings,
        ApplySettingsReboot
    }

}
