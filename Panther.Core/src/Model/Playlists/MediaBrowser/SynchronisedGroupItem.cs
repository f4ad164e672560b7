using System.Collections.ObjectModel;
using Panther.Core.Model;

namespace Panther.Core.Model.Playlists.MediaBrowser
{
    /// <summary>
    /// A sync group ("name.sfg") of a card's storage: the items its channels play in step, read
    /// from the unit when first needed.
    /// </summary>
    public class SynchronisedGroupItem : FileSystemItem
    {
        public void Create(string name, FolderItem parent, Card card)
        {
            Name = name;
            Parent = parent;
            Card = card;
        }

        public ObservableCollection<IActiveQueueItem> Items { get; } = new ObservableCollection<IActiveQueueItem>();

        public bool IsSyncGroupItemsEmpty => Items.Count == 0;

        /// <summary>
        /// Items were changed here and not yet written to the unit.
        /// </summary>
        public bool HasUnsavedChanges { get; set; }

        /// <summary>
        /// Drops the items read, so they are read again.
        /// </summary>
        public void Clear()
        {
            Items.Clear();
            HasUnsavedChanges = false;
        }

        public override IActiveQueueItem GetActiveQueueItem()
            => new ActiveQueueItemSyncGroup { Name = EditableName, Path = Path };
    }
}
