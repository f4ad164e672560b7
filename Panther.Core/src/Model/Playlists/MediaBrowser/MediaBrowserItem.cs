using Panther.Core.Model.Playlists;
using Panther.Core.MVVM;

namespace Panther.Core.Model.Playlists.MediaBrowser
{
    /// <summary>
    /// An entry of the media browser: a file or folder of a card's storage, a sync group, a
    /// stored playlist or IP stream, or a discovered encoder or channel.
    /// </summary>
    public abstract class MediaBrowserItem : ObservableObject
    {
        private string _name;

        public virtual string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }

        /// <summary>
        /// The play queue entry that plays this item, or null for items that cannot be played
        /// (folders, unknown files).
        /// </summary>
        public virtual IActiveQueueItem GetActiveQueueItem() => null;
    }
}
