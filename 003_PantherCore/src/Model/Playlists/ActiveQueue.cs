namespace Panther.Core.Model.Playlists
{
    public class ActiveQueue
    {
    }
}
