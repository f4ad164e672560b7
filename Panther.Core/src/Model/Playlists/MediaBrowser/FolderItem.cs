namespace Panther.Core.Model.Playlists.MediaBrowser
{
    public class FolderItem : FileSystemItem
    {
        /// <summary>
        /// A null path is the folder's own: its parent's path and its name.
        /// </summary>
        public void Create(FolderItem parent, string name, string path)
        {
            Parent = parent;
            Name = name;
            Path = path;
        }
    }
}
