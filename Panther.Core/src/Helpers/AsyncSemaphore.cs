using System.Collections.Generic;
using System.Threading.Tasks;

namespace Panther.Core.Helpers
{
    /// <summary>
    /// A semaphore to await. Release hands a free slot straight to the oldest waiter and its
    /// continuation runs on the releasing thread, so code queued behind a lock (a state change
    /// asked for while another is running) has run when the releaser returns.
    /// </summary>
    public class AsyncSemaphore
    {
        private readonly Queue<TaskCompletionSource<bool>> _waiters = new();
        private int _currentCount;

        public AsyncSemaphore(int initialCount)
        {
            _currentCount = initialCount;
        }

        public Task WaitAsync()
        {
            lock (_waiters)
            {
                if (_currentCount > 0)
                {
                    --_currentCount;
                    return Task.CompletedTask;
                }

                var waiter = new TaskCompletionSource<bool>();
                _waiters.Enqueue(waiter);
                return waiter.Task;
            }
        }

        public void Release()
        {
            TaskCompletionSource<bool> toRelease = null;
            lock (_waiters)
            {
                if (_waiters.Count > 0)
                {
                    toRelease = _waiters.Dequeue();
                }
                else
                {
                    ++_currentCount;
                }
            }

            toRelease?.SetResult(true);
        }
    }
}
