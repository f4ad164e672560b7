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
    }
}
