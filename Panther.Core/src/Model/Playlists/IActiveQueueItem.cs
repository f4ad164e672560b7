/*
 * Contract for an entry in the active play queue: index, name, path, duration, protocol, retry
 * count, status and result code, encryption settings and metadata. CanEdit* flags sit beside the
 * values they are named after, and ShallowCopy returns a new IActiveQueueItem.
 */
namespace Panther.Core.Model.Playlists
{
    public interface IActiveQueueItem
    {
        int Index { get; set; }
        string Name { get; set; }
        /// <summary>
        /// NameForAPI, DisplayDuration, FullPathEscaped, ColoumnPosition and CanPlayToEnd are
        /// get-only, so each implementation derives them.
        /// </summary>
        string NameForAPI { get; }
        string Path { get; set; }
        long Duration { get; set; }
        long DisplayDuration { get; }
        ActiveQueueItemProtocol Protocol { get; set; }
        int Retries { get; set; }
        ActiveQueueItemStatus Status { get; set; }
        int ResultCode { get; set; }
        bool LowLatencyEnabled { get; set; }
        bool CanEditRetries { get; set; }
        bool CanEditProtocol { get; set; }
        bool CanEditLowLatencyEnabled { get; set; }
        bool CanEditEncryption { get; set; }
        ActiveItemType ActiveItemType { get; set; }
        string FullPathEscaped { get; }
        string Key { get; set; }
        EncryptionMode EncryptionMode { get; set; }
        int ColoumnPosition { get; }
        bool CanPause { get; set; }
        bool CanPlayToEnd { get; }
        ActiveQueueItemMetadata Metadata { get; set; }
        /// <summary>
        /// Clone 
        /// </summary>
        IActiveQueueItem ShallowCopy();
    }
}
