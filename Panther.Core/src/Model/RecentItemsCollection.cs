using System.Collections.ObjectModel;
using System.Linq;

namespace Panther.Core.Model
{
    /// <summary>
    /// A recent list: adding an entry that is already there (same key) moves it to the top with its
    /// new time and keeps its pin; pinned entries come first, then the newest; beyond MaxItems the
    /// oldest unpinned entries drop off.
    /// </summary>
    public abstract class RecentItemsCollection<T> : ObservableCollection<T> where T : class, IRecentItem
    {
        public const int MaxItems = 10;

        protected abstract string KeyOf(T item);

        protected override void InsertItem(int index, T item)
        {
            var existing = this.FirstOrDefault(i => string.Equals(KeyOf(i), KeyOf(item), System.StringComparison.OrdinalIgnoreCase));
            if (existing != null)
            {
                item.IsPinned |= existing.IsPinned;
                Remove(existing);
                index = System.Math.Min(index, Count);
            }

            base.InsertItem(index, item);
            Sort();

            while (Count > MaxItems && this.LastOrDefault(i => !i.IsPinned) is { } oldest)
            {
                Remove(oldest);
            }
        }

        /// <summary>
        /// Pinned first, newest first within each.
        /// </summary>
        public void Sort()
        {
            var ordered = this.OrderByDescending(i => i.IsPinned).ThenByDescending(i => i.LastUsedDateTime).ToList();
            for (var i = 0; i < ordered.Count; i++)
            {
                var from = IndexOf(ordered[i]);
                if (from != i)
                {
                    Move(from, i);
                }
            }
        }
    }

    public class RecentFilesCollection : RecentItemsCollection<RecentConfiguration>
    {
        protected override string KeyOf(RecentConfiguration item) => item.FilePath;
    }

    public class RecentDevicesCollection : RecentItemsCollection<RecentDevice>
    {
        protected override string KeyOf(RecentDevice item) => item.Host;
    }
}
