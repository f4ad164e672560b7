using System.Collections.Generic;

namespace Panther.Core.Devices
{
    /// <summary>
    /// Interface for an undoable collection of items.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface IUndoableCollection<T>
    {
        /// <summary>
        /// Brings the collection into line with the given items.
        /// </summary>
        void Sync(IList<T> items);
        DeviceConfiguration Configuration { get; set; }
    }
}
