/*
 * Serializer statuses, explicitly numbered 0 to 8, from Idle through Completed, Error or Canceled.
 */
namespace Panther.Core.Devices
{
    public enum SerializerStatus
    {
        Idle = 0,
        Identify = 1,
        Checking = 2,
        Ready = 3,
        Saving = 4,
        Loading = 5,
        Completed = 6,
        Error = 7,
        Canceled = 8
    }
}
