/*
 * Wraps a discovered EZTV channel for the media browser and plays it as an IP stream with the
 * channel's URL, encryption mode and key.
 */
using Panther.Core.Model;

namespace Panther.Core.Model.Playlists.MediaBrowser
{
    /// <summary>
    /// A channel found on the EZTV server.
    /// </summary>
    public class EztvChannelItem : MediaBrowserItem
    {
        public void Create(EztvChannel channel)
        {
            Channel = channel;
            // Name is copied only once, here; the queue entry reads the channel's own name
            // instead.
            Name = channel.Name;
        }

        public EztvChannel Channel { get; private set; }

        public override IActiveQueueItem GetActiveQueueItem()
            => new ActiveQueueItemIPStream
            {
                Name = Channel.Name,
                Path = Channel.URL?.OriginalString,
                EncryptionMode = Channel.EncryptionMode,
                Key = Channel.Key
            };
    }
}
