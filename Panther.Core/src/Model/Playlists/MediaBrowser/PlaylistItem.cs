using Panther.Core.Model;

namespace Panther.Core.Model.Playlists.MediaBrowser
{
    /// <summary>
    /// A playlist stored on the unit, listed for a media channel.
    /// </summary>
    public class PlaylistItem : MediaBrowserItem
    {
        public void Create(Playlist ms, Media4KInputConnector channel)
        {
            Item = ms;
            Channel = channel;
        }

        public Playlist Item { get; private set; }

        public Media4KInputConnector Channel { get; private set; }

        public override string Name
        {
            get => Item.Name;
            set
            {
                Item.Name = value;
                RaisePropertyChanged();
            }
        }

        public int Number => Item.Number;

        /// <summary>
        /// The card the playlist belongs to ("Slot3"), NULL when none.
        /// </summary>
        public string Slot
        {
            get => Item.Slot;
            set => Item.Slot = value;
        }

        public Resolution Resolution
        {
            get => Item.Resolution;
            set => Item.Resolution = value;
        }

        public int NumberOfPlaylistItems => Item.Items.Count;

        /// <summary>
        /// Makes every property of the playlist count as changed, so all of it is written.
        /// </summary>
        public void ForceHasChanges() => Item.ForceHasChanges();

        public override IActiveQueueItem GetActiveQueueItem()
            => new ActiveQueueItemPlaylist { Name = Item.FullName, Path = Item.FullName };
    }
}
