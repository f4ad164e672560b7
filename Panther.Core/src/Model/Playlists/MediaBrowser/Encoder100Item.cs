using Panther.Core.Model;

namespace Panther.Core.Model.Playlists.MediaBrowser
{
    /// <summary>
    /// An ENCODER-100 found on the network; it plays as an IP stream of its URL.
    /// </summary>
    public class Encoder100Item : MediaBrowserItem
    {
        public void Create(Encoder100 encoder)
        {
            Encoder = encoder;
        }

        public Encoder100 Encoder { get; private set; }

        public override string Name => Encoder.Name;

        public bool IsEncoding => Encoder.State == Encoder100EncoderState.Encoding;

        public override IActiveQueueItem GetActiveQueueItem()
            => new ActiveQueueItemIPStream
            {
                Name = Encoder.Name,
                Path = Encoder.URL,
                ActiveItemType = ActiveItemType.Encoder100
            };
    }
}
