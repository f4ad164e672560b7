namespace Panther.Core.Model.Playlists
{
    /// <summary>
    /// Two protocols; Auto is zero, so an unset protocol reads Auto.
    /// </summary>
    public enum ActiveQueueItemProtocol
    {
        Auto,
        RTSPMulticast
    }
}
