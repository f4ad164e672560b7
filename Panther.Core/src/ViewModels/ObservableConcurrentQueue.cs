using System.Collections.Concurrent;
using System.Collections.Specialized;

namespace Panther.Core.ViewModels
{
    /// <summary>
    /// A thread-safe queue that a view can list. Enqueue and TryDequeue notify nothing, so a
    /// producer can fill it off the UI thread; NotifyEnqueue/NotifyDequeue report one change and
    /// Refresh (or Clear) tells the view to read it all again.
    /// </summary>
    public class ObservableConcurrentQueue<T> : ConcurrentQueue<T>, INotifyCollectionChanged
    {
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        /// <summary>
        /// Call after Enqueue: the item is the last one.
        /// </summary>
        public void NotifyEnqueue(T item)
        {
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, Count - 1));
        }

        /// <summary>
        /// Call after TryDequeue: the item was the first one.
        /// </summary>
        public void NotifyDequeue(T item)
        {
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, 0));
        }

        public void Refresh()
        {
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public new void Clear()
        {
            base.Clear();
            Refresh();
        }

        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            CollectionChanged?.Invoke(this, e);
        }
    }
}
