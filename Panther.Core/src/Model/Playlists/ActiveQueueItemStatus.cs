namespace Panther.Core.Model.Playlists
{
    /// <summary>
    /// Two outcomes; OK is zero, so an unset status reads OK.
    /// </summary>
    public enum ActiveQueueItemStatus
    {
        OK,
        Failed
    }
}
