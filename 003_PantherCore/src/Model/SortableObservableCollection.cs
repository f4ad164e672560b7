using System.Collections.ObjectModel;

namespace Panther.Core.Model
{
    /// <summary>
    /// An observable collection that can reorder itself in place, so bound views follow the moves.
    /// </summary>
    public class SortableObservableCollection<T> : ObservableCollection<T>
    {
        public void Sort<TKey>(Func<T, TKey> keySelector)
        {
            var sorted = this.OrderBy(keySelector).ToList();
            for (var i = 0; i < sorted.Count; i++)
            {
                var index = IndexOf(sorted[i]);
                if (index != i)
                    Move(index, i);
            }
        }
    }
}
