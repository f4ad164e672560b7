/*
 * Small LINQ-style helpers for sequences and collections: iterating over a snapshot, removing by a
 * condition, testing for no items, leaving out one type, and adding only non-null items.
 */
namespace Panther.Core.Extensions
{
    public static class CollectionExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            // ToList takes a snapshot first, so the action may add to or remove from the source
            // while the loop runs.
            foreach (var item in items.ToList())
            {
                action(item);
            }
        }

        /// <summary>
        /// Removes every item that matches; returns how many went.
        /// </summary>
        public static int RemoveAll<T>(this ICollection<T> items, Func<T, bool> match)
        {
            // Matches are collected before any removal, because removing while Where walks the
            // collection would break the enumeration. Duplicates each count: two equal matches
            // give two Remove calls and a result of 2.
            var removed = items.Where(match).ToList();
            foreach (var item in removed)
            {
                items.Remove(item);
            }

            return removed.Count;
        }

        public static bool None<T>(this IEnumerable<T> items)
        {
            return !items.Any();
        }

        public static bool None<T>(this IEnumerable<T> items, Func<T, bool> match)
        {
            return !items.Any(match);
        }

        /// <summary>
        /// The items that are not a TExcluded.
        /// </summary>
        public static IEnumerable<T> NotOfType<T, TExcluded>(this IEnumerable<T> items)
        {
            return items.Where(i => i is not TExcluded);
        }

        public static void AddIfNotNull<T>(this ICollection<T> items, T item) where T : class
        {
            if (item != null)
                items.Add(item);
        }
    }
}
