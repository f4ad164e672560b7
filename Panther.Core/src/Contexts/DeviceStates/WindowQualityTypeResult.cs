/*
 * Enumerates the two window quality type results: UseLocal and Canceled.
 */
namespace Panther.Core.Contexts.DeviceStates
{
    public enum WindowQualityTypeResult
    {
        UseLocal,
        Canceled
    }

}
