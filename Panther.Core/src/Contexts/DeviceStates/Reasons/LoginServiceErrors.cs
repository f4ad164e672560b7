namespace Panther.Core
{
    /// <summary>
    /// Why a session with a unit ended or could not start. The value is the <c>Code</c> of the
    /// matching reason class in Contexts/DeviceStates/Reasons; the codes are the client's own
    /// (the unit never sends them), so only their names matter.
    /// </summary>
    public enum LoginServiceErrors
    {
        LSE_GENERAL = 0,
        LSE_LOCALLY_TRIGGERED,
        LSE_TIMEOUT,
        LSE_UNKNOWNHOST,
        LSE_HOSTUNREACHABLE,
        LSE_CONNECTIONREFUSED,
        LSE_CONNECTIONLIMITREACHED,
        LSE_TOO_MANY_USERS,
        LSE_ACCESS_DENIED,
        LSE_INVALID_USERNAME_OR_PASSWORD,
        LSE_AUTOLOGOUT,
        LSE_RESTART_DETECTED,
        LSE_DEVICE_STANDBY,
        LSE_POWER_MODE_CHANGE,
        LSE_FIRMWARE_UPDATE,
        LSE_FACTORY_RESET,
        LSE_SETTINGS_RESTORED,
        LSE_CHANGED_NETWORK_SETTINGS,
        LSE_CHANGED_SYSTEM_SETTINGS,
        LSE_CHANGED_CERTIFICATE_SETTINGS,
        LSE_CHANGED_OPERATING_MODE,
    }
}
