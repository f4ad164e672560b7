using System.Collections.Generic;

namespace Panther.Core.Devices.MessageHandlers
{
    public static class QueueExtentions
    {
        /// <summary>
        /// Adds the TryDequeue extension method to the Queue class.
        /// </summary>
        /// <param name="element">The element that was in the queue.</param>
        /// <returns>False if the operation was unsuccessful.</returns>
        public static bool TryDequeue<T>(this Queue<T> queue, out T element)
        {
            // Checks Count first, so an empty queue gives false and default(T) instead of
            // throwing.
            if (queue.Count == 0)
            {
                element = default(T);
                return false;
            }

            element = queue.Dequeue();
            return true;
        }
    }
}
