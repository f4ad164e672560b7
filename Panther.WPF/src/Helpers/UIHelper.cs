/*
 * Extension methods that find elements by type or Name around a given element. The parent searches
 * step up one level at a time through GetParent and return the first match, or null once no parent
 * is left. The child searches go depth first over VisualTreeHelper children in tree order.
 * FindChildByName uses the lazy Descendants iterator, so it stops at its first match, and
 * FindChildren uses the recursive Collect, which fills one list. Nothing is kept between calls.
 */
using System.Windows;
using System.Windows.Media;

namespace Panther.WPF.Helpers
{
    /// <summary>
    /// Searches of the visual tree. A parent search starts at the element itself and climbs the visual tree (the
    /// logical tree for content elements such as a Run).
    /// </summary>
    public static class UIHelper
    {
        /// <summary>
        /// Returns child itself when it is already a T, so a search for a Border that starts at a
        /// Border finds the start.
        /// </summary>
        public static T FindVisualParent<T>(this DependencyObject child) where T : DependencyObject
        {
            for (var current = child; current != null; current = GetParent(current))
            {
                if (current is T match)
                {
                    return match;
                }
            }
            return null;
        }

        public static T FindParentByName<T>(this DependencyObject child, string name) where T : FrameworkElement
        {
            for (var current = child; current != null; current = GetParent(current))
            {
                // Type and Name must both match. The nearest such ancestor wins, so an inner
                // element hides a farther one with the same name.
                if (current is T match && match.Name == name)
                {
                    return match;
                }
            }
            return null;
        }

        public static T FindChildByName<T>(this DependencyObject parent, string name) where T : FrameworkElement
        {
            // Descendants is started with includeSelf false, so parent itself is never tested,
            // even if it carries the name.
            return Descendants(parent, false).OfType<T>().FirstOrDefault(c => c.Name == name);
        }

        /// <summary>
        /// The descendants of type T in tree order; with searchInsideMatches false the search does not go below a
        /// match.
        /// </summary>
        public static List<T> FindChildren<T>(this DependencyObject parent, bool searchInsideMatches) where T : DependencyObject
        {
            var found = new List<T>();
            Collect(parent, searchInsideMatches, found);
            return found;
        }

        private static void Collect<T>(DependencyObject parent, bool searchInsideMatches, List<T> found) where T : DependencyObject
        {
            if (parent == null)
            {
                return;
            }
            var count = VisualTreeHelper.GetChildrenCount(parent);
            for (var i = 0; i < count; i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                if (child is T match)
                {
                    found.Add(match);
                    // Skipping the recursion leaves out whatever lies under a match: for a Grid
                    // inside a Grid, only the outer one is listed.
                    if (!searchInsideMatches)
                    {
                        continue;
                    }
                }
                Collect(child, searchInsideMatches, found);
            }
        }

        private static IEnumerable<DependencyObject> Descendants(DependencyObject parent, bool includeSelf)
        {
            if (parent == null)
            {
                yield break;
            }
            if (includeSelf)
            {
                yield return parent;
            }
            var count = VisualTreeHelper.GetChildrenCount(parent);
            for (var i = 0; i < count; i++)
            {
                foreach (var descendant in Descendants(VisualTreeHelper.GetChild(parent, i), true))
                {
                    yield return descendant;
                }
            }
        }

        private static DependencyObject GetParent(DependencyObject child)
        {
            // Visual3D derives from DependencyObject, not from Visual, so it needs its own test to
            // stay on the visual tree.
            return child is Visual || child is System.Windows.Media.Media3D.Visual3D
                ? VisualTreeHelper.GetParent(child)
                : LogicalTreeHelper.GetParent(child);
        }
    }
}
