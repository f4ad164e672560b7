namespace Panther.Core.Model.Playlists.MediaBrowser
{
    /// <summary>
    /// A stored file of a kind the player cannot show.
    /// </summary>
    public class UnknownFileSystemItem : FileSystemItem
    {
    }
}
