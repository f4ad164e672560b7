using System.Collections.Generic;

using Panther.Core.Model;

namespace Panther.Core.Services
{
    /// <summary>
    /// IPreviewVideoService is a service class capable of providing a concatenated preview of <see cref="Panther.Core.Model.VideoMedia"/> items in a specific order. To avoid shared state,
    /// a single instance of PreviewVideoService will be only providing one preview given a sequence of <see cref="Panther.Core.Model.VideoMedia"/> item identifiers.
    /// </summary>
    public interface IPreviewVideoService
    {
        /// <summary>
        /// Gets the last available media previews.
        /// </summary>
        SortedDictionary<int, MediaPreview> MediaPreviews { get; set; }

        /// <summary>
        /// Plays a media preview based on the order of the list of ids provided.
        /// Pass an empty list to stop the currently playing preview.
        /// </summary>
        /// <param name="ids">A collection of <see cref="Panther.Core.Model.VideoMedia"/> item identifiers.</param>
        void Play(IEnumerable<int> ids);

        /// <summary>
        /// Stops any played preview and discards the last known sequence of media identifiers.
        /// </summary>
        void Stop();

        /// <summary>
        /// The brush is returned as object so this core assembly does not depend on a UI type;
        /// repeated calls with the same key get the existing brush.
        /// </summary>
        object GetOrCreateBrush(int key);
    }
}
