using System.Globalization;

namespace Panther.Core.Model.Playlists
{
    /// <summary>
    /// What the unit knows about a queue item's media, held as text "duration=&lt;seconds&gt;";
    /// Duration is the media's own length in seconds, 0 when unknown.
    /// </summary>
    public class ActiveQueueItemMetadata
    {
        public double Duration { get; set; }

        /// <summary>
        /// Unknown keys and unreadable values are skipped.
        /// </summary>
        public static ActiveQueueItemMetadata Parse(string text)
        {
            var metadata = new ActiveQueueItemMetadata();
            foreach (var pair in (text ?? string.Empty).Split(';'))
            {
                var parts = pair.Split('=', 2);
                if (parts.Length == 2 && parts[0].Trim() == "duration" &&
                    double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var duration))
                {
                    metadata.Duration = duration;
                }
            }

            return metadata;
        }

        public override string ToString() => $"duration={Duration.ToString(CultureInfo.InvariantCulture)}";
    }
}
