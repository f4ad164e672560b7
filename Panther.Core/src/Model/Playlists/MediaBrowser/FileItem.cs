namespace Panther.Core.Model.Playlists.MediaBrowser
{
    /// <summary>
    /// A file the player can show; a plain FileItem is a text file.
    /// </summary>
    public class FileItem : FileSystemItem
    {
        protected virtual ActiveItemType ActiveItemType => ActiveItemType.Text;

        public override IActiveQueueItem GetActiveQueueItem()
            => new ActiveQueueItemFile { Name = Name, Path = Path, ActiveItemType = ActiveItemType };
    }
}
