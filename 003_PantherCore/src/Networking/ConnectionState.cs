namespace Panther.Core.Networking
{
    /// <summary>
    /// Closed is zero, so a new connection state reads as Closed.
    /// </summary>
    public enum ConnectionState
    {
        Closed,
        Opening,
        Open,
        InUse
    }
}
