/*
 * Two outcomes; CompleteSuccess is zero, so an unset result reads CompleteSuccess.
 */
namespace Panther.Core.Services
{
    public enum FirmwareUpdateResult
    {
        CompleteSuccess,
        CompleteFailure
    }
}
