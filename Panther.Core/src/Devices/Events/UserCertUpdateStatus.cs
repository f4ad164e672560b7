namespace Panther.Core.Devices.Events
{
    /// <summary>
    /// Enumerations for the api user certificate update status
    /// </summary>
    public enum UserCertUpdateStatus
    {
        /// <summary>
        /// Overall outcome of a certificate update; the detailed cause is in
        /// UserCertUpdateStatusResult.
        /// </summary>
        OK = 0,
        FAIL = 1,
    }
}
