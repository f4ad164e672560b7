/*
 * Presents a stored IP stream as a browser item. Name, URL, encryption mode and key read and write
 * straight through to the wrapped IPStream, so an edit lands on the stored stream itself. Playing
 * builds an IP stream queue entry from the current values. Create must run before any member is
 * used, since every member dereferences Item.
 */
using System;
using Panther.Core.Model;

namespace Panther.Core.Model.Playlists.MediaBrowser
{
    /// <summary>
    /// An IP stream stored on the unit.
    /// </summary>
    public class IPStreamItem : MediaBrowserItem
    {
        public void Create(IPStream item)
        {
            Item = item;
        }

        public IPStream Item { get; private set; }

        public int Number => Item.Number;

        public override string Name
        {
            get => Item.Name;
            set
            {
                Item.Name = value;
                // Only the name raises a change notice here; the other setters just pass through.
                RaisePropertyChanged();
            }
        }

        public Uri URL
        {
            get => Item.URL;
            set => Item.URL = value;
        }

        public EncryptionMode EncryptionMode
        {
            get => Item.EncryptionMode;
            set => Item.EncryptionMode = value;
        }

        public string Key
        {
            get => Item.Key;
            set => Item.Key = value;
        }

        /// <summary>
        /// Frees the stored slot.
        /// </summary>
        public void Clear() => Item.Clear();

        public void ForceHasChanges() => Item.ForceHasChanges();

        /// <summary>
        /// A null URL gives a null Path rather than throwing.
        /// </summary>
        public override IActiveQueueItem GetActiveQueueItem()
            => new ActiveQueueItemIPStream
            {
                Name = Name,
                Path = URL?.OriginalString,
                EncryptionMode = EncryptionMode,
                Key = Key
            };
    }
}
