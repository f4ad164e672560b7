namespace Panther.Core.Model.Playlists
{
    public class ActiveQueueItemMetadata
    {
    }
}
