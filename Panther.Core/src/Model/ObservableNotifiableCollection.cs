/*
 * Extends ObservableCollection so that each item implementing INotifyPropertyChanged is subscribed
 * when it enters and unsubscribed when it leaves. Each item change is raised again as
 * ItemPropertyChanged, carrying the item and the property name. The four overridden hooks are the
 * paths that Add, Insert, Remove, the indexer and Clear go through. Move neither adds nor removes,
 * so subscriptions stay balanced. Sync reorders the collection to match a target list.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Panther.Core.Model
{
    /// <summary>
    /// An observable collection that also reports property changes of its items through
    /// ItemPropertyChanged.
    /// </summary>
    public class ObservableNotifiableCollection<T> : ObservableCollection<T>
    {
        public event ItemPropertyChangedEventHandler ItemPropertyChanged;

        /// <summary>
        /// Each item goes through Add, so one change notification is raised per item.
        /// </summary>
        public void AddRange(IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                Add(item);
            }
        }

        /// <summary>
        /// Brings the collection in line with the given items and their order, with the fewest
        /// removes, inserts and moves.
        /// </summary>
        public void Sync(IList<T> items)
        {
            // Walks backwards so removing an entry does not shift the indices still to be visited.
            for (var i = Count - 1; i >= 0; i--)
            {
                if (!items.Contains(this[i]))
                    RemoveAt(i);
            }

            // Example: [A,B,C] synced to [C,A] first drops B, giving [A,C]. At i=0, C is at 1, so
            // Move(1,0) gives [C,A]. At i=1, A is already in place.
            for (var i = 0; i < items.Count; i++)
            {
                var index = IndexOf(items[i]);
                if (index < 0)
                    Insert(i, items[i]);
                else if (index != i)
                    Move(index, i);
            }
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            Attach(item);
        }

        protected override void SetItem(int index, T item)
        {
            // Detaches the old item before replacing it, so it stops forwarding its changes.
            Detach(this[index]);
            base.SetItem(index, item);
            Attach(item);
        }

        protected override void RemoveItem(int index)
        {
            Detach(this[index]);
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            // Detaches every item before the base clears the list, because the items cannot be
            // reached afterwards.
            foreach (var item in this)
            {
                Detach(item);
            }

            base.ClearItems();
        }

        private void Attach(T item)
        {
            if (item is INotifyPropertyChanged notifying)
                notifying.PropertyChanged += Item_PropertyChanged;
        }

        private void Detach(T item)
        {
            if (item is INotifyPropertyChanged notifying)
                notifying.PropertyChanged -= Item_PropertyChanged;
        }

        private void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The sender passed on is the item; the collection itself is the event source.
            ItemPropertyChanged?.Invoke(this, new ItemPropertyChangedEventArgs(sender, e.PropertyName));
        }
    }
}
