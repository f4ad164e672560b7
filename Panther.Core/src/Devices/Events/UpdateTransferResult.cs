namespace Panther.Core.Devices.Events
{
    /// <summary>
    /// Enumerations for the Product Firmware Update status results.
    /// </summary>
    public enum UpdateTransferResult
    {
        /// <summary>
        /// Explicit values; NotSet means no result has been received yet.
        /// </summary>
        NotSet = 0,
        UpdateComplete = 1,
        UpdateFailedOnModule = 2,
        FileNotFound = 3,
        BPCommsError = 4
    }
}
