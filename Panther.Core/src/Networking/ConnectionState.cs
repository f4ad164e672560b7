namespace Panther.Core.Networking
{
    /// <summary>
    /// Closed is zero, so a new connection state reads as Closed. ConnectionError: the last
    /// attempt to open failed.
    /// </summary>
    public enum ConnectionState
    {
        Closed,
        Opening,
        Open,
        InUse,
        ConnectionError
    }
}
