namespace Panther.Core.Devices.Events
{
    /// <summary>
    /// Enumerations for the api user certificate update result code.
    /// </summary>
    public enum UserCertUpdateStatusResult
    {
        /// <summary>
        /// Explicit values identify each cause; NOT_SET means no result yet.
        /// </summary>
        NOT_SET = 0,
        UPDATE_COMPLETE = 1,
        CERTIFICATE_INVALID = 2,
        FILENOTFOUND = 3,
        FILECORRUPTED = 4,
        DIRECTORYMISSING = 5,
        WRITEERROR = 6,
        DECRYPTPROBLEM = 7,
    }
}
