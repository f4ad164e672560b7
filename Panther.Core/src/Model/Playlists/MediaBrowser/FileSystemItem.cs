using Panther.Core.Model;

namespace Panther.Core.Model.Playlists.MediaBrowser
{
    /// <summary>
    /// A file or folder of a card's storage. Its path is the one it was listed with, or else its
    /// folder's path and its name ("folder/clip.mp4").
    /// </summary>
    public abstract class FileSystemItem : MediaBrowserItem
    {
        private string _path;

        public FolderItem Parent { get; set; }

        public Card Card { get; set; }

        public string Path
        {
            get => _path ?? Combine(Parent?.Path, Name);
            set => _path = value;
        }

        /// <summary>
        /// The name without its extension, which is what renaming edits: setting it keeps the
        /// extension ("clip.mp4" renamed to "intro" is "intro.mp4").
        /// </summary>
        public string EditableName
        {
            get => System.IO.Path.GetFileNameWithoutExtension(Name);
            set => Name = value + System.IO.Path.GetExtension(Name);
        }

        protected static string Combine(string folderPath, string name)
            => string.IsNullOrEmpty(folderPath) ? name : $"{folderPath}/{name}";
    }
}
