using MvvmCross;

namespace Panther.Core.Extensions
{
    public static class TaskExtensions
    {
        /// <summary>
        /// Lets a task run on without awaiting it; a fault is logged instead of going unobserved.
        /// </summary>
        public static void Forget(this Task task)
        {
            task.ContinueWith(t => MvxOldLog.TaggedError("task", "Forgotten task failed", t.Exception),
                TaskContinuationOptions.OnlyOnFaulted);
        }

        /// <summary>
        /// Completes with the task, or throws a TimeoutException carrying the message when it takes
        /// longer than the given milliseconds.
        /// </summary>
        public static async Task TimeoutAsync(this Task task, int millisecondsTimeout, CancellationToken cancellationToken = default, string message = null)
        {
            try
            {
                await task.WaitAsync(TimeSpan.FromMilliseconds(millisecondsTimeout), cancellationToken);
            }
            catch (TimeoutException)
            {
                throw new TimeoutException(message);
            }
        }

        /// <summary>
        /// The task's result, or a TimeoutException carrying the message when it takes longer than
        /// the given milliseconds.
        /// </summary>
        public static async Task<T> TimeoutAsync<T>(this Task<T> task, int millisecondsTimeout, CancellationToken cancellationToken = default, string message = null)
        {
            try
            {
                return await task.WaitAsync(TimeSpan.FromMilliseconds(millisecondsTimeout), cancellationToken);
            }
            catch (TimeoutException)
            {
                throw new TimeoutException(message);
            }
        }
    }
}
