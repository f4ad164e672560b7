using System.Collections.Generic;
using System.Linq;

namespace Panther.Core.Services
{
    /// <summary>
    /// Keeps the media previews and the sequence being previewed. A brush is made once per preview
    /// from its thumbnail; a platform may override CreateBrush to make a UI brush of it.
    /// </summary>
    public class PreviewVideoService : IPreviewVideoService
    {
        private readonly Dictionary<int, object> _brushes = new Dictionary<int, object>();

        public SortedDictionary<int, MediaPreview> MediaPreviews { get; set; } = new SortedDictionary<int, MediaPreview>();

        /// <summary>
        /// The identifiers being previewed, in play order; empty when stopped.
        /// </summary>
        public IReadOnlyList<int> PlayingSequence { get; private set; } = new List<int>();

        public void Play(IEnumerable<int> ids)
        {
            PlayingSequence = ids.Where(MediaPreviews.ContainsKey).ToList();
        }

        public void Stop()
        {
            PlayingSequence = new List<int>();
        }

        public object GetOrCreateBrush(int key)
        {
            if (!_brushes.TryGetValue(key, out var brush) && MediaPreviews.TryGetValue(key, out var preview))
            {
                brush = CreateBrush(preview);
                _brushes[key] = brush;
            }

            return brush;
        }

        protected virtual object CreateBrush(MediaPreview preview)
        {
            return preview.Thumbnail;
        }
    }
}
