using Panther.Core.Model.Playlists.MediaBrowser;
using Panther.Core.MVVM;
using Panther.Core.ViewModels.Dialogs.Playlists.MediaBrowser.MediaItemViewModels;

namespace Panther.Core.Model.Playlists
{
    /// <summary>
    /// An entry of a play queue, playlist or sync group as the unit holds it: what kind of media,
    /// its name and path (or URL), how long it plays (seconds, 0 to its end), and for streams the
    /// protocol, retries, latency and encryption. Each kind says which of these may be edited.
    /// </summary>
    public abstract class ActiveQueueItemBase : ObservableObject, IActiveQueueItem, IPlaylistDroppableItem
    {
        public int Index { get; set; }

        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// The name as written inside the quotes of a command.
        /// </summary>
        public virtual string NameForAPI => Escape(Name);

        public string Path { get; set; } = string.Empty;

        public string FullPathEscaped => Escape(Path);

        public long Duration { get; set; }

        /// <summary>
        /// The set duration, or the media's own length when it plays to its end.
        /// </summary>
        public long DisplayDuration => Duration > 0 ? Duration : (long)(Metadata?.Duration ?? 0);

        public ActiveQueueItemProtocol Protocol { get; set; }

        public int Retries { get; set; }

        public ActiveQueueItemStatus Status { get; set; }

        public int ResultCode { get; set; }

        public bool LowLatencyEnabled { get; set; }

        public bool CanEditRetries { get; set; }

        public bool CanEditProtocol { get; set; }

        public bool CanEditLowLatencyEnabled { get; set; }

        public bool CanEditEncryption { get; set; }

        public virtual ActiveItemType ActiveItemType { get; set; }

        public string Key { get; set; } = string.Empty;

        public EncryptionMode EncryptionMode { get; set; }

        /// <summary>
        /// Zero-based place in its list.
        /// </summary>
        public int ColoumnPosition => Index - 1;

        public bool CanPause { get; set; }

        public virtual bool CanPlayToEnd => false;

        public ActiveQueueItemMetadata Metadata { get; set; } = new ActiveQueueItemMetadata();

        public IActiveQueueItem ShallowCopy() => (IActiveQueueItem)MemberwiseClone();

        /// <summary>
        /// What a drop onto a queue, playlist or sync group adds: the dragged entry itself, or the
        /// entry that plays a dragged media browser item; null when it cannot be played.
        /// </summary>
        public static IActiveQueueItem FromIPlaylistDroppable(IPlaylistDroppableItem item) => item switch
        {
            IActiveQueueItem activeQueueItem => activeQueueItem,
            IMediaBrowserItemViewModel viewModel => viewModel.Item?.GetActiveQueueItem(),
            _ => null
        };

        private static string Escape(string text) => (text ?? string.Empty).Replace("\\", "\\\\").Replace("\"", "\\\"");
    }

    /// <summary>
    /// A stored video, image or text file.
    /// </summary>
    public class ActiveQueueItemFile : ActiveQueueItemBase
    {
        public ActiveQueueItemFile()
        {
            ActiveItemType = ActiveItemType.Video;
        }

        public override ActiveItemType ActiveItemType
        {
            get => base.ActiveItemType;
            set
            {
                base.ActiveItemType = value;
                CanPause = value == ActiveItemType.Video;
            }
        }

        public override bool CanPlayToEnd => ActiveItemType == ActiveItemType.Video;
    }

    /// <summary>
    /// A network stream (an IP stream, an EZTV channel or an ENCODER-100).
    /// </summary>
    public class ActiveQueueItemIPStream : ActiveQueueItemBase
    {
        public ActiveQueueItemIPStream()
        {
            ActiveItemType = ActiveItemType.IPStream;
            CanEditRetries = true;
            CanEditProtocol = true;
            CanEditLowLatencyEnabled = true;
            CanEditEncryption = true;
        }
    }

    /// <summary>
    /// A sync group, played by all channels of its card in step.
    /// </summary>
    public class ActiveQueueItemSyncGroup : ActiveQueueItemBase
    {
        public ActiveQueueItemSyncGroup()
        {
            ActiveItemType = ActiveItemType.SyncGroup;
        }

        public override bool CanPlayToEnd => true;
    }

    /// <summary>
    /// A stored playlist, named by its FullName; dropping it loads the playlist.
    /// </summary>
    public class ActiveQueueItemPlaylist : ActiveQueueItemBase
    {
        public ActiveQueueItemPlaylist()
        {
            ActiveItemType = ActiveItemType.Playlist;
        }
    }

    /// <summary>
    /// An empty entry (kind 0): writing it over a sync group's slot empties the slot.
    /// </summary>
    public class ActiveQueueItemNullItem : ActiveQueueItemBase
    {
    }
}
