/*
 * Hands items from producers to consumers that await them. Add completes the oldest waiting Take
 * task if one exists, and otherwise queues the item. Take returns a queued item at once, or else a
 * pending task that the next Add fills. Both queues are guarded by a single lock on _collection.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Panther.Core.DeviceDiscovery.Helpers
{
    public class AsyncProducerConsumerCollection<T>
    {
        private readonly Queue<T> _collection = new Queue<T>();
        private readonly Queue<TaskCompletionSource<T>> _waiting = new Queue<TaskCompletionSource<T>>();

        public void Add(T item)
        {
            TaskCompletionSource<T> tcs = null;

            lock (_collection)
            {
                if (_waiting.Count > 0)
                {
                    tcs = _waiting.Dequeue();
                }
                else
                {
                    _collection.Enqueue(item);
                }
            }

            // The result is set after the lock is released, so continuations of the awaiting Take
            // cannot run inline while the lock is still held.
            tcs?.TrySetResult(item);
        }

        public Task<T> Take()
        {
            lock (_collection)
            {
                if (_collection.Count > 0)
                {
                    return Task.FromResult(_collection.Dequeue());
                }
                else
                {
                    var tcs = new TaskCompletionSource<T>();
                    _waiting.Enqueue(tcs);
                    return tcs.Task;
                }
            }
        }

        public List<T> TakeAll()
        {
            lock(_collection)
            {
                var result = new List<T>(_collection);
                _collection.Clear();
                _waiting.Clear();
                return result;
            }
        }
    }
}
